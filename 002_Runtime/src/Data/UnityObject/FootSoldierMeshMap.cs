using System;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using Runtime.Data.ValueObject;
using Runtime.Soldier;

namespace Runtime.Data.UnityObject
{
    [CreateAssetMenu]
    public class FootSoldierMeshMap : SerializedScriptableObject
    {
	    [System.Serializable]
	    public struct MeshMap
	    {
		    public int unitTeam;
		    public int unitLevel;

		    public string sourceObjectName;
		    public Mesh[] meshList;

		    private void AutoGenerateFrom(GameObject sourceObject)
		    {
			    // Passing true includes inactive children, so meshes under disabled objects are
			    // still collected in hierarchy order.
			    var filters = sourceObject.GetComponentsInChildren<MeshFilter>(true);
			    // Null shared meshes are kept, so the array stays aligned with the filters.
			    meshList = filters.Select(filter => filter.sharedMesh).ToArray();
		    }
	    }

	    public MeshMap[] meshMaps;

	    public Mesh[] GetMeshList(int team, int level)
		{
			// Every lookup returns null, so callers must handle a null mesh list.
			return null;
		}
    }

}
