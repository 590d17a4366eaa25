// Replacement for the native Box2D plugin's shape component (B2DShape): the base of the shapes that give
// the B2DBody beside them their fixtures (made in Create, once) and their collision filter.
using UnityEngine;
using System;
using NativeBox2D;

public class B2DShape : MonoBehaviour
{
	public ShapeDef definition = new ShapeDef();
	public LayerMask categoryBits = 1;
	public LayerMask maskBits = -1;
	public int groupIndex;

	protected B2DBody body;
	bool created;

	public virtual void Start() {
		if (created) return;
		created = true;
		body = GetComponent<B2DBody>();
		Create(definition);
		SetFilterData(categoryBits, maskBits, groupIndex);
	}

	// The base shape has no geometry of its own.
	protected virtual IntPtr Create(ShapeDef def) {
		return IntPtr.Zero;
	}

	public virtual void SetFilterData(LayerMask category, LayerMask mask, int group) {
		for (IntPtr f = B2D.GetFixtureList(body.body); f != IntPtr.Zero; f = B2D.IterateFixtures(f)) {
			B2D.SetFilterData(f, category, mask, group);
		}
	}
}
