/*
 * Holds the meshes a foot soldier uses for each team and level, plus a pool of materials. A lookup
 * scans meshMaps for the first entry that matches both keys, and materials are picked at random.
 */
using System;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using Runtime.Data.ValueObject;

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
		    public MeshData idleMesh;
		    public MeshData attackMesh;
		    public MeshData moveMesh;

		    private void AutoGenerateFrom(GameObject sourceObject)
		    {
			    // Passing true also collects MeshFilters on inactive children, so disabled parts
			    // still end up in meshList.
			    var filters = sourceObject.GetComponentsInChildren<MeshFilter>(true);
			    meshList = filters.Select(filter => filter.sharedMesh).ToArray();
		    }
	    }

	    public MeshMap[] meshMaps;
	    public Material[] materials;

	    public Mesh[] GetMeshList(int team, int level)
		{
			// Returns null when no map matches the team and level.
			return meshMaps.FirstOrDefault(map => map.unitTeam == team && map.unitLevel == level).meshList;
		}

	    /// <summary>
	    /// Random.Range with ints excludes the upper bound, so indexes run from 0 to Length-1; with
	    /// three materials it returns 0, 1 or 2.
	    /// </summary>
	    public Material GetRandomMaterial() => materials[UnityEngine.Random.Range(0, materials.Length)];
    }

    /// <summary>
    /// The meshes shown together for one unit state.
    /// </summary>
    [Serializable]
    public struct MeshData
    {
        public Mesh[] meshes;

        public int meshCount => meshes.Length;
    }

}
