// Stand-in for ImageEffectBase, the base of the engine's standard-asset image effects: it holds the
// effect's material. Building it from the effect's shader is the engine's job, so here it is a
// plain material.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	Material effectMaterial;

	protected Material material
	{
		get
		{
			if (effectMaterial == null)
			{
				effectMaterial = new Material();
			}
			return effectMaterial;
		}
	}
}
