/*
 * Reward display that instantiates a prefab from the asset library as a child and swaps its shadow
 * materials once a frame has passed.
 */
using UnityEngine;
using LANTAVAN.AssetLibrary;
using System.Collections;

public class RewardObject : RewardItem {
	public string prefabToSpawn;
	public Material replacementShadow;

	private GameObject _spawn;

	/// <summary>
	/// The amount is not used. If prefabToSpawn is not in the library, nothing is spawned and no
	/// shadow swap runs.
	/// </summary>
	public override void SetUp(int amount) {
		if(!AssetLibraryAssistant.AssetExists(prefabToSpawn)) {
			return;
		}

		GameObject prefab = AssetLibraryAssistant.Load<GameObject>(prefabToSpawn);

		_spawn = Instantiate(prefab);
		_spawn.transform.SetParent(transform);
		// The instance sits at the parent's origin with zero local rotation and unit scale.
		_spawn.transform.localPosition = Vector3.zero;
		_spawn.transform.localEulerAngles = Vector3.zero;
		_spawn.transform.localScale = Vector3.one;

		StartCoroutine(ReplaceBrokenShadow());
	}

	private IEnumerator ReplaceBrokenShadow() {
		// Need to wait a frame because of renderer's shared materials.
		yield return new WaitForEndOfFrame();
		Renderer[] renderers = _spawn.GetComponentsInChildren<Renderer>();

		for (int i = 0; i < renderers.Length; i++) {
			// Every renderer of the spawned object is moved to layer 5.
			renderers[i].gameObject.layer = 5;

			// Replacing broken shadow mats.
			Material[] mats = new Material[renderers[i].sharedMaterials.Length];

			for (int j = 0; j < renderers[i].sharedMaterials.Length; j++)	{
				// Any shared material whose name contains "Shadow_Mat" is replaced; all other
				// slots keep their original material.
				if(renderers[i].sharedMaterials[j].name.Contains("Shadow_Mat")) {
					mats[j] = replacementShadow;
				}
				else {
					mats[j] = renderers[i].sharedMaterials[j];
				}
			}

			// The rebuilt array is assigned only when a replacement material is set; otherwise the
			// renderer's materials stay as they are.
			if(replacementShadow) {
				renderers[i].sharedMaterials = mats;
			}
		}
	}
}
