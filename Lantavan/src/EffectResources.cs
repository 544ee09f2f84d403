/*
 * Keeps inspector-assigned prefabs for score bubbles, teleports, external effects and bomb mixes,
 * and hands them to callers on request. Most getters return a new copy made with Instantiate,
 * which then belongs to the caller. Lightning and splash come from the MatchPools singleton
 * instead. The spatula, blowtorch, airdrop and swap getters return the prefab itself, uncopied.
 */
using UnityEngine;

public class EffectResources : MonoBehaviour{

	[SerializeField]
	[Header("Score Display")]
	GameObject _scoreBubble;
	[SerializeField] GameObject	_comboBubble;

	[Header("Teleport Effects")]
	[SerializeField] GameObject	_teleport;
	[SerializeField] GameObject	_teleportExit;
	[SerializeField] GameObject	_teleportEffect;
	[SerializeField] GameObject	_teleportExitEffect;

	[SerializeField]
	[Header("External Effects")]
	GameObject	_ashPuff;
	[SerializeField] GameObject	_specialIngPlume;

	[SerializeField] GameObject	_spatulaSlap;
	[SerializeField] GameObject	_blowtorch;
	[SerializeField] GameObject	_airdrop;
	[SerializeField] GameObject	_swapper;

	[SerializeField] ChefBattleEffects _chefBattleEffects;

	[Header("Mix Effects")]
	[SerializeField] GameObject	_crossCrossMix;
	[SerializeField] GameObject	_crossColorMix;
	[SerializeField] GameObject	_colorColorMix;
	[SerializeField] GameObject	_simpleColorMix;
	[SerializeField] GameObject	_simpleCrossMix;
	[SerializeField] GameObject	_simpleSimpleMix;
	[SerializeField] GameObject	_lineLineMix;

	public GameObject 	GetScoreBubble(){
		return Instantiate(_scoreBubble);
	}

	public GameObject 	GetComboBubble(){
		return Instantiate(_comboBubble);
	}

	public Lightning	 GetLightning(){
		// With no MatchPools instance this returns null, so callers must check before using the
		// result.
		if (MatchPools.Instance == null){
			return null;
		}

		return MatchPools.Instance.GetLightning();
	}

	public GameObject	GetTeleportEntry(){
		return Instantiate(_teleport);
	}

	public GameObject	GetTeleportExit(){
		return Instantiate(_teleportExit);
	}

	public GameObject	GetTeleportEntryEffect(){
		return Instantiate(_teleportEffect);
	}

	public GameObject	GetTeleportExitEffect(){
		return Instantiate(_teleportExitEffect);
	}

	public GameObject	GetSplash(){

		if (MatchPools.Instance == null){
			return null;
		}

		return MatchPools.Instance.GetSplash();
	}

	public GameObject	GetSpecialIngPlume(){
		return Instantiate(_specialIngPlume);
	}

	public GameObject	GetAsh(){
		return Instantiate(_ashPuff);
	}

	/// <summary>
	/// The switch compares names exactly and is case-sensitive, so "crosscrossmixeffect" or any
	/// unknown name falls to the default and yields the simple-simple effect.
	/// </summary>
	public BombMixEffect	GetMix(string mix, BombPair pair){
		switch (mix) {

			case "CrossCrossMixEffect":
				// Instantiate on a component clones that component's whole GameObject and returns
				// the clone's matching component; GivePair then passes the pair to that clone.
				return Instantiate(_crossCrossMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "SimpleSimpleMixEffect":
				return Instantiate(_simpleSimpleMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "ColorColorMixEffect":
				return Instantiate(_colorColorMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "SimpleCrossMixEffect":
				return Instantiate(_simpleCrossMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "CrossColorMixEffect":
				return Instantiate(_crossColorMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "SimpleColorMixEffect":
				return Instantiate(_simpleColorMix.GetComponent<BombMixEffect>()).GivePair(pair);

			case "LineLineMixEffect":
				return Instantiate(_lineLineMix.GetComponent<BombMixEffect>()).GivePair(pair);

			default:
				return Instantiate(_simpleSimpleMix.GetComponent<BombMixEffect>()).GivePair(pair);

		}
	}

	/// <summary>
	/// The returned object is the referenced prefab, not an instance, so callers wanting a scene
	/// object must instantiate it themselves.
	/// </summary>
	public GameObject	GetSpatulaResource(){
		return _spatulaSlap;
	}

	public GameObject	GetBlowtorchResource(){
		return _blowtorch;
	}

	public GameObject	GetAirdropResource(){
		return _airdrop;
	}

	public GameObject	GetSwapResource(){
		return _swapper;
	}

	/// <summary>
	/// Unlike the four getters above, this makes a new copy, cloning the component's whole
	/// GameObject.
	/// </summary>
	public ChefBattleEffects	GetChefBattleEffects(){
		return Instantiate(_chefBattleEffects);
	}

}
