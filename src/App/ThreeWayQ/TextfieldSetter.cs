/*
 * Replaces the text of the UI Text component on this same GameObject.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Fenremex.App.ThreeWayQ
{
public class TextfieldSetter : MonoBehaviour
{
  public void setTextfield(String theValue)
  {
    GetComponent<Text>().text = theValue;
  }
}
}
