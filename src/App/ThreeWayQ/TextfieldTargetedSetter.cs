/*
 * Writes a value into the UI Text component found on TextTargetOne.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.ThreeWayQ
{
public class TextfieldTargetedSetter : MonoBehaviour
{
	public Transform TextTargetOne;

	public void setTextfield(String theValue)
	{
		TextTargetOne.GetComponent<Text>().text = theValue.ToString();
	}
}
}
