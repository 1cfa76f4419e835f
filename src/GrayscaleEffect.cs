/*
 * Applies a full-screen image effect: each rendered frame is copied through the base class
 * material after the ramp texture and ramp offset are passed to it.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
public class GrayscaleEffect : ImageEffectBase {

    public Texture textureRamp;
    public float rampOffset;
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
        material.SetTexture("_RampTex", textureRamp);
        material.SetFloat("_RampOffset", rampOffset);
        Graphics.Blit (source, destination, material); 
	}
}
