// Stand-in for the Unity engine (not an engine): Transform, the position, rotation, scale and
// hierarchy of a game object.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_oParent;
		internal List<Transform> m_lChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent { get => m_oParent; set => SetParent(value); }
		void SetParent(Transform p)
		{
			if (ReferenceEquals(p, m_oParent)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, s = lossyScale;
			Quaternion r = rotation;
			m_oParent?.m_lChildren.Remove(this);
			m_oParent = p;
			p?.m_lChildren.Add(this);
			position = pos; rotation = r;
			localScale = p is null ? s : Div(s, p.lossyScale);
			if (was != gameObject.activeInHierarchy) EngineLoop.Activate(gameObject, !was);
		}
		public Transform root => m_oParent is null ? this : m_oParent.root;
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => m_lChildren[index];

		public Vector3 position
		{
			get => m_oParent is null ? localPosition : m_oParent.TransformPoint(localPosition);
			set => localPosition = m_oParent is null ? value : m_oParent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_oParent is null ? localRotation : m_oParent.rotation * localRotation;
			set => localRotation = m_oParent is null ? value : Quaternion.Inverse(m_oParent.rotation) * value;
		}
		public Vector3 lossyScale => m_oParent is null ? localScale : Vector3.Scale(m_oParent.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_oParent is null ? v : m_oParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = m_oParent is null ? p : m_oParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
		}
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;
		/// <summary>Turns the z axis towards the point, the y axis up.</summary>
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
