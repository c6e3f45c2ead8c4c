/*
 * An answer panel that shows either the answer's image on a copied material or its text. It
 * answers the ICatapultTarget arrow queries with one point 0.5 above the panel, using the panel's
 * own rotation, and forwards GetCorrectTarget to the base class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.Catapult
{
	public class PanelCatapultTarget : CatapultTarget, ICatapultTarget
	{
		public GameObject imagePanel;
		public Material materialSrc;

		private Material material;

		private float startPositionZ;

		public override void SetColor(Color32 color)
		{
			var mesh = imagePanel.GetComponent<MeshRenderer>();
			// Reading MeshRenderer.material creates an instance for this renderer, so the tint
			// affects only this panel.
			mesh.material.color = color;
		}

		public List<Vector3> greenArrowPosition
		{
			get
			{
				var vec = new List<Vector3>();
				vec.Add(this.transform.position + new Vector3(0, 0.5f, 0));
				return vec;
			}
		}

		public List<Vector3> greenArrowEulerAngle
		{
			get
			{
				var vec = new List<Vector3>();
				vec.Add(this.transform.eulerAngles + new Vector3(0, 0, 0));
				return vec;
			}
		}

		public Transform greenArrowParentTransform
		{
			get { return this.transform; }
		}

		public void SetImage()
		{
			// Each panel gets its own copy of materialSrc, so setting the texture does not change
			// other panels. SetModel must have run first, which BuildAllPanels ensures.
			material = new Material(materialSrc);
			material.name = "Panel Custom Material";
			material.SetTexture("_MainTex", model.model.image_url_sprite.texture);
			material.shader = Shader.Find("Unlit/Texture");

			var mesh = imagePanel.GetComponent<MeshRenderer>();
			mesh.material = material;
		}

		public void SetText()
		{
			var text = GetComponentInChildren<Text>();
			text.text = model.model.text;
		}

		CatapultTarget ICatapultTarget.GetCorrectTarget()
		{
			return GetCorrectTarget();
		}
	}
}
