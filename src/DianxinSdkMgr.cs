using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Has no members; references get only the empty type.
/// </summary>
public class DianxinSdkMgr : MonoBehaviour
{
}
