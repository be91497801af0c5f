/*
 * On Awake, hands the inspector-assigned prefab to PerformanceTool.Initialize, so setup runs when
 * this object loads.
 */
using MIR2FadeSDK;
using UnityEngine;

public class PerformanceToolManager : MonoBehaviour
{
    [SerializeField]
    private GameObject PerformanceToolPrefab;

    private void Awake()
    {
        PerformanceTool.Initialize(PerformanceToolPrefab);
    }
}
