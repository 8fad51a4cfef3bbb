using UnityEngine;
using System.Collections.Generic;

namespace Manager
{
	/// <summary>
	/// Puts armour on a soldier model (lobby and battle): the "Head", "Body" and "Foot" parts under
	/// its "Man" skeleton. Armour number 0 is the bare model the prefab already wears; another
	/// number swaps the part for the mesh of Resources "Armor/N/Head" (Body, Foot), bound to the
	/// skeleton by SMRendererToGameObjectCopier. The part's texture is then set.
	/// </summary>
	public class ArrmorManager
	{
		static readonly string[] PARTS = new string[]{"Head", "Body", "Foot"};

		private Dictionary<string, GameObject> models;
		/// <summary>
		/// Armour numbers each model wears now, so a part is swapped only when its number changes.
		/// </summary>
		private Dictionary<GameObject, int[]> worn;

		public void Init(){
			models = new Dictionary<string, GameObject>();
			worn = new Dictionary<GameObject, int[]>();
		}

		/// <summary>
		/// Dresses mdl in head, body and foot armour numbers h, b, f with textures tex (head, body,
		/// foot). show false leaves the parts hidden (an enemy nobody sees). id is the soldier's id
		/// (battle map ID or character id), the sender of the copier's complete event.
		/// </summary>
		public void ApplyingToMmodelBaracks(GameObject mdl, int h, int b, int f, int id, Texture2D[] tex, bool show){
			Transform man = mdl.transform.FindChild("Man");
			int[] want = new int[]{h > 0 ? h : 0, b > 0 ? b : 0, f > 0 ? f : 0};
			if(!worn.ContainsKey(mdl)) worn.Add(mdl, new int[]{0, 0, 0});
			int[] now = worn[mdl];

			GameObject[] sources = new GameObject[3];
			bool swap = false;
			for(int i = 0; i < 3; i++){
				if(want[i] != now[i]){
					sources[i] = GetModel(want[i], PARTS[i]);
					swap = true;
				}
			}
			if(swap){
				GameObject[] old = new GameObject[3];
				for(int i = 0; i < 3; i++){
					if(sources[i] == null) continue;
					// The old part leaves the skeleton at once, so FindChild finds the new one.
					old[i] = man.FindChild(PARTS[i]).gameObject;
					old[i].name = PARTS[i] + "_old";
					old[i].transform.parent = null;
				}
				SMRendererToGameObjectCopier.CopySMRenderersToGameObject(man.gameObject, sources, PARTS, id);
				for(int i = 0; i < 3; i++){
					if(old[i] != null) Object.Destroy(old[i]);
					if(sources[i] != null) now[i] = want[i];
				}
			}

			for(int i = 0; i < 3; i++){
				SkinnedMeshRenderer r = man.FindChild(PARTS[i]).GetComponent<SkinnedMeshRenderer>();
				if(tex[i] != null) r.material.mainTexture = tex[i];
				r.enabled = show;
			}
		}

		GameObject GetModel(int n, string part){
			string path = "Armor/" + n + "/" + part;
			if(!models.ContainsKey(path) || models[path] == null){
				models[path] = (GameObject)Resources.Load(path, typeof(GameObject));
			}
			return models[path];
		}
	}
}
