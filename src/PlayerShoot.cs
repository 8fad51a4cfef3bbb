/*
 * Keeps this character's fire-range disc, the "shootDistance" child, scaled to its fire range, and
 * toggles the view and fire-range discs together. Start finds both discs and the playerMove before
 * calling ReUpdateShootRadius, which rescales the disc only when the character's player name
 * equals the local player's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerShoot : MonoBehaviour {

	private GameObject[] enemyList;
	private GameObject view;
	private GameObject shoot;

	private playerMove pMove;

	public float shootDistance = 1;
	private List<float> weaponDistance = new List<float>(new float[]{6,2});

	public int curentWeapon;

	Vector3 startscale;

	// Use this for initialization
	void Start () {
		view = transform.FindChild("viewDistance").gameObject;
		shoot = transform.FindChild("shootDistance").gameObject;

		pMove = transform.GetComponent<playerMove> ();

		// Must run after the lookups above, since it reads pMove and rescales shoot.
		ReUpdateShootRadius ();
	}

	public void Chang(){
	}

	/// <summary>
	/// возвр радиуса + небольщой высчитанное расстояние до дула винтовки
	/// </summary>
	/// <returns>The curent shoot dist.</returns>
	public float GetCurentShootDist(){
		return shootDistance + 0.5f;
	}

	// Update is called once per frame
	void Update () {

	}

	public void ShowRadiuse(){
		// Only the view disc's state is checked, so the fire-range disc is forced to match it on
		// every toggle.
		if (!view.renderer.enabled) {
			view.renderer.enabled = true;
			shoot.renderer.enabled = true;
		} else {
			view.renderer.enabled = false;
			shoot.renderer.enabled = false;
		}
	}

	private void GetView(){

	}

	/// <summary>
	/// Обновлялка радиуса поражения
	/// </summary>
	public void ReUpdateShootRadius(){

		if(pMove.chr._PlayerName == Manager.PlayerManager._PlayerData.name){
			// Element 1 of the returned range data is used as the radius.
			shootDistance = Manager.PlayerManager.GetCurentFireRangeChar(pMove.chr.ch_ID)[1];

			// Example: shootDistance 2 gives 10 + 20*2 = 50 on x and z, with y flattened to 0.001.
			float curentScaleForRendere = 10 + 20*shootDistance;

			Vector3 curentScaleForRendere_vec = new Vector3(curentScaleForRendere,0.001f,curentScaleForRendere);

			shoot.transform.localScale = curentScaleForRendere_vec;
		}
	}
}
