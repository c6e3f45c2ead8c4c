/*
 * Serializable text for a three-choice feedback prompt (a question and two button labels). It has
 * a copy constructor that duplicates all three strings.
 */
using System;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
  [System.Serializable]
  public class ThreeWayQFeedbackModel
  {    
    public string question;
    public string right_button;
    public string left_button;

    public ThreeWayQFeedbackModel()
    {
      
    }

    /// <summary>
    /// Copies field by field, so the new instance shares no reference to the other model object.
    /// </summary>
    public ThreeWayQFeedbackModel(ThreeWayQFeedbackModel other)
    {
      this.question = other.question;
      this.right_button = other.right_button;
      this.left_button = other.left_button;
    }            
  }
}
