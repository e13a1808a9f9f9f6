using UnityEngine;
using PureMVC.Interfaces;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using Assets.Scripts.Common.GameSys;

/// <summary>
/// Has no members; references get only the empty type.
/// </summary>
public class AndGameSdkMgr : MonoBehaviour
{
}
