/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class AndGameSdkMgr : MonoBehaviour
{
}
