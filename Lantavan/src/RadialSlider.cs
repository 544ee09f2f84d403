/*
 * Maps pointer drags around a circular knob to a 0–1 volume for music and/or sound. TrackPointer
 * starts when the pointer enters and stops when it leaves. While it runs, it reads the mouse only
 * when the button is held. SetPositionFromVolume sets the knob directly from a stored volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UserInterface.System;

public class RadialSlider : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {
	private bool isPointerDown = false;

	public Image knob;
	public bool isSound;
	public bool isMusic;
	public float angleBottom = 30f;
	public float angleTop = 300f;

	public float volume = 0;

	public void OnPointerEnter(PointerEventData eventData) {
		// The coroutine is started by name so that OnPointerExit can stop it by the same name.
		StartCoroutine("TrackPointer");
	}
	
	public void OnPointerExit(PointerEventData eventData) {
		StopCoroutine("TrackPointer");
	}
	
	public void OnPointerDown(PointerEventData eventData) {
		isPointerDown = true;
	}
	
	public void OnPointerUp(PointerEventData eventData) {
		isPointerDown = false;
	}

	IEnumerator TrackPointer() {
		GraphicRaycaster raycaster = GetComponentInParent<GraphicRaycaster>();
		StandaloneInputModule input = FindObjectOfType<StandaloneInputModule>();

		if(raycaster != null && input != null) {

			while(Application.isPlaying) {

				Vector2 pos;

			if(isPointerDown) {
					RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, raycaster.eventCamera, out pos);
					// Atan2 gives the pointer's angle around the knob's centre. Adding 180 degrees
					// and dividing by 360 maps it to 0–1, and rotation turns that back into
					// degrees, 0 to 360.
					float angleRaw = (((Mathf.Atan2(-pos.y, pos.x) * 180) / 3.1415927f) + 180) / 360f;
					float rotation = (angleRaw * 360);
					// Maps the allowed arc to 0–1. With the defaults (30 to 300), a rotation of
					// 165 gives (165-30)/270 = 0.5.
					float newVol = Mathf.Clamp(((rotation - angleBottom) / (angleTop - angleBottom)), 0, 1);
					
					// Positions that would change the volume by 0.15 or more are ignored, so the
					// knob only follows gradual drags and cannot jump across the gap between the
					// arc's ends.
					if(Mathf.Abs(newVol - volume) < .15f) {
						knob.rectTransform.rotation = Quaternion.Euler(0, 0, -Mathf.Clamp(rotation, angleBottom, angleTop));
						volume = newVol;

						if(isMusic) {
							AudioController.Instance.ChangeMusicVolume(volume, false);
						}
						if(isSound) {
							AudioController.Instance.ChangeSoundVolume(volume, false);
						}
					}
				}
				yield return 0;
			}
		}
		else {
			Debug.LogWarning("Could not find GraphicRaycaster and/or StandaloneInputModule");
		}
	}

	public void SetPositionFromVolume(float setVolume) {
		// Inverse of the drag mapping: a volume of 0.5 gives 30 + 270*0.5 = 165 degrees.
		float rotation = angleBottom + ((angleTop - angleBottom) * setVolume);
		knob.rectTransform.rotation = Quaternion.Euler(0, 0, -rotation);
		volume = setVolume;
	}
}
