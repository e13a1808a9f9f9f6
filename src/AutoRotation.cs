using UnityEngine;

/// <summary>
/// 自动旋转 (每秒 speed 度, 绕 z 轴)
/// </summary>
public class AutoRotation : MonoBehaviour
{
    public float speed = 90f;

    void Update()
    {
        transform.Rotate(Vector3.back, speed * Time.deltaTime);
    }
}
