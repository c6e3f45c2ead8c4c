// Stand-in for UnityEngine's RectTransform: anchors, pivot, size and anchored position kept as plain values; rect and localPosition worked out from them and the parent's rect, as Unity does.
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		private Vector2 pivotValue = new Vector2(0.5f, 0.5f);
		private Vector2 sizeDeltaValue = new Vector2(100f, 100f);
		private Vector2 anchoredPositionValue = new Vector2(0f, 0f);

		public RectTransform() {
		}

		public Vector2 anchorMin {
			get { return anchorMinValue; }
			set { anchorMinValue = value; }
		}

		public Vector2 anchorMax {
			get { return anchorMaxValue; }
			set { anchorMaxValue = value; }
		}

		public Vector2 pivot {
			get { return pivotValue; }
			set { pivotValue = value; }
		}

		/// <summary>
		/// Setting the size only stores the value here, while Unity also sends
		/// OnRectTransformDimensionsChange to the object's components.
		/// </summary>
		public Vector2 sizeDelta {
			get { return sizeDeltaValue; }
			set { sizeDeltaValue = value; }
		}

		public Vector2 anchoredPosition {
			get { return anchoredPositionValue; }
			set { anchoredPositionValue = value; }
		}

		public Rect rect {
			get {
				Rect parentRect = ParentRect();
				float width = parentRect.width * (anchorMaxValue.x - anchorMinValue.x) + sizeDeltaValue.x;
				float height = parentRect.height * (anchorMaxValue.y - anchorMinValue.y) + sizeDeltaValue.y;
				return new Rect(-pivotValue.x * width, -pivotValue.y * height, width, height);
			}
		}

		public Vector2 offsetMin {
			get {
				return new Vector2(anchoredPositionValue.x - sizeDeltaValue.x * pivotValue.x,
					anchoredPositionValue.y - sizeDeltaValue.y * pivotValue.y);
			}
			set {
				Vector2 current = offsetMin;
				float dx = value.x - current.x;
				float dy = value.y - current.y;
				sizeDeltaValue = new Vector2(sizeDeltaValue.x - dx, sizeDeltaValue.y - dy);
				anchoredPositionValue = new Vector2(anchoredPositionValue.x + dx * (1f - pivotValue.x),
					anchoredPositionValue.y + dy * (1f - pivotValue.y));
			}
		}

		public Vector2 offsetMax {
			get {
				return new Vector2(anchoredPositionValue.x + sizeDeltaValue.x * (1f - pivotValue.x),
					anchoredPositionValue.y + sizeDeltaValue.y * (1f - pivotValue.y));
			}
			set {
				Vector2 current = offsetMax;
				float dx = value.x - current.x;
				float dy = value.y - current.y;
				sizeDeltaValue = new Vector2(sizeDeltaValue.x + dx, sizeDeltaValue.y + dy);
				anchoredPositionValue = new Vector2(anchoredPositionValue.x + dx * pivotValue.x,
					anchoredPositionValue.y + dy * pivotValue.y);
			}
		}

		internal override Vector3 GetLocalPosition() {
			Vector2 reference = AnchorReference();
			return new Vector3(reference.x + anchoredPositionValue.x, reference.y + anchoredPositionValue.y, localPos.z);
		}

		internal override void SetLocalPosition(Vector3 value) {
			Vector2 reference = AnchorReference();
			anchoredPositionValue = new Vector2(value.x - reference.x, value.y - reference.y);
			localPos = new Vector3(0f, 0f, value.z);
		}

		internal override void CopyFrom(Transform original) {
			base.CopyFrom(original);
			RectTransform rect = original as RectTransform;
			if (rect == null) return;
			anchorMinValue = rect.anchorMinValue;
			anchorMaxValue = rect.anchorMaxValue;
			pivotValue = rect.pivotValue;
			sizeDeltaValue = rect.sizeDeltaValue;
			anchoredPositionValue = rect.anchoredPositionValue;
		}

		private Rect ParentRect() {
			RectTransform parentRect = parentTransform as RectTransform;
			return parentRect == null ? new Rect(0f, 0f, 0f, 0f) : parentRect.rect;
		}

		private Vector2 AnchorReference() {
			Rect parentRect = ParentRect();
			float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
			float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
			return new Vector2(parentRect.x + parentRect.width * ax, parentRect.y + parentRect.height * ay);
		}
	}
}
