using System;
using UnityEngine;

namespace LorleMex.ParentsPage
{
	/// <summary>
	/// An on/off setting of the parents page. A touch flips it, shows the new state and hands it to the setter.
	/// Needs a UnityInputDetectorBehaviour on the same object.
	/// </summary>
	public class CsParentsPageToggle : MonoBehaviour
	{
		/// <summary>
		/// Shown while the setting is on.
		/// </summary>
		[SerializeField] private GameObject onMark;

		private bool isOn;
		private Action<bool> setter;

		public void Initialize(bool on, Action<bool> setter)
		{
			this.setter = setter;
			isOn = on;
			onMark.SetActive(isOn);
			GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		}

		void OnTouch(UnityInputDetectorTouch touch)
		{
			isOn = !isOn;
			onMark.SetActive(isOn);
			setter(isOn);
		}
	}
}
