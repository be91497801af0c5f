/*
 * Serializable inspector entries: a named test with a 0–100 percentage and 2–100 groups, and an
 * experiment ID with its own percentage.
 */
using System;
using UnityEngine;

[Serializable]
public struct ABTestElement
{
    [SerializeField][Range(0, 100)] public float Percent;
    [SerializeField] public string Name;
    [SerializeField][Range(2, 100)] public int GroupCount;
}

[Serializable]
public struct ExperimentElement
{
    [SerializeField] public string ExperimentID;
    [SerializeField][Range(0, 100)] public float Percent;
}
