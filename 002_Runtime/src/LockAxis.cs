/*
 * Component holding three inspector-set flags, one per axis, for locking X, Y or Z.
 */
using UnityEngine;

public class LockAxis : MonoBehaviour
{
    public bool LockX;
    public bool LockY;
    public bool LockZ;
}
