/*
 * Scales a configured list of float properties by one shared factor whenever an input callback
 * arrives in the chosen phase; callbacks in any other phase change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using CysaTo.Core;

public class OnInputPhaseMultiplyFloatAttribute : MonoBehaviour {
	//how much to multiply by
	[SerializeField] private float numberToMultiplyBy = 1f;
	public float NumberToMultiplyBy {
		get {
			return numberToMultiplyBy;
		}
		set {
			numberToMultiplyBy = value;
		}
	}
	//what phase to listen to
	[SerializeField] private InputActionPhase inputPhase;
	public InputActionPhase InputPhase {
		get {
			return inputPhase;
		}
		set {
			inputPhase = value;
		}
	}
	//what floats to multiply
	[SerializeField] private List<MonoFloatProperty> floatAttributes;
	public List<MonoFloatProperty> FloatAttributes {
		get {
			return floatAttributes;
		}
		set {
			floatAttributes = value;
		}
	}

	/// <summary>
	/// Each matching callback multiplies the current value again, so with a factor of 2, three
	/// performed callbacks turn 1 into 8; values compound rather than reset.
	/// </summary>
	public void MultiplyAttributes(InputAction.CallbackContext context) {
		if(context.phase == inputPhase) {
			foreach(MonoFloatProperty floatProperty in floatAttributes) {
				floatProperty.ComponentProperty.Property *= numberToMultiplyBy;
			}
		}
	}
}
