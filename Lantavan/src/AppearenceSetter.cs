/*
 * Base for components that subscribe SetAppearence to a subclass-supplied LevelType event while
 * enabled, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class AppearenceSetter : MonoBehaviour {

	abstract protected event System.Action<LevelType> OnChanged;
	abstract protected void SetAppearence(LevelType type);

	private void OnEnable() {
		OnChanged += SetAppearence;
	}

	private void OnDisable() {
		OnChanged -= SetAppearence;
	}
}
