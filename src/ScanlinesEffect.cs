/*
 * Camera post-process that, when lineSize is nonzero, blits the rendered frame through a scanline
 * material given the line size and a color whose alpha is the intensity; at zero it copies the
 * frame unchanged.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[ExecuteInEditMode]
public class ScanlinesEffect : MonoBehaviour {

	[Range(0, 10)]
	public int lineSize;

	[Range(0f, 1f)]
	public float lineIntensity;

	public Color lineColor;

    Material m_material;

	// Use this for initialization
	void Awake () {
		m_material = new Material(Shader.Find("Hidden/ScanlinesShader"));
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		// A zero size skips the material entirely.
		if (lineSize == 0) 
		{
			Graphics.Blit(source, destination);
		}
		else 
		{
			lineColor.a = lineIntensity;
			m_material.SetInt("_LineSize", lineSize);
			m_material.SetColor("_LineColor", lineColor);
			Graphics.Blit(source, destination, m_material);
		}
    }
}
