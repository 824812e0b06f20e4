/*
 * Covers the parts of the screen outside a 9:16 width-to-height area with two bars. Each OnGUI
 * call recomputes the bars when the screen size changes, stores the usable limits in
 * GlobalConstants.Instance, then draws both rectangles if needed. Start must run first so that the
 * textures exist.
 */
using UnityEngine;

public class GUIBorders : MonoBehaviour
{
	const float m_targetRatio = 0.5625f;	//9/16
	bool m_drawBorders = false;

	[SerializeField]
	Texture2D m_texture;

	/// <summary>
	/// A 1x1 black texture used for top and bottom bars, and as the fallback when no texture is
	/// assigned.
	/// </summary>
	Texture2D m_blackTexture;

	float m_screenWidth;
	float m_screenHeight;
	bool m_showSideTextures = false;

	Rect m_border1Rect = new Rect();
	Rect m_border2Rect = new Rect();

	void Start()
	{
		InitTexture();
	}

	void InitTexture()
	{
		m_blackTexture = new Texture2D(1,1);
		m_blackTexture.SetPixel(0,0, Color.black);
		m_blackTexture.Apply();

		if (m_texture == null)
			m_texture = m_blackTexture;
	}

	void OnGUI()
	{
		// The cached sizes start at 0, so the first OnGUI call always recomputes.
		if (Screen.width != m_screenWidth || Screen.height != m_screenHeight)
		{
			UpdateBordersParams();
		}

		if (m_drawBorders)
		{
			DrawBorders();
		}
	}

	void UpdateBordersParams()
	{
		m_showSideTextures = false;

		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;

		GlobalConstants.Instance.RightBorder = m_screenWidth;
		GlobalConstants.Instance.LeftBorder = 0;
		GlobalConstants.Instance.TopBorder = m_screenHeight;

		float screenRatio = m_screenWidth / m_screenHeight;
		
		m_drawBorders = true;

		// Example: at 1200x1920 the ratio is 0.625, the required width is 1080, and each side bar
		// is 60 px wide.
		if (screenRatio > m_targetRatio )
		{
			// Широкий формат
			m_showSideTextures = true;
			float screenRequiredWidth = m_screenHeight * m_targetRatio; 
			float borderWidth = (m_screenWidth - screenRequiredWidth) * 0.5f;

			// Bars no wider than 1% of the screen width are skipped, and the limits stay at the
			// full screen.
			if (borderWidth > m_screenWidth * 0.01f)
			{
				m_border1Rect.Set(0,0, borderWidth, m_screenHeight);
				m_border2Rect.Set(m_screenWidth - borderWidth, 0, borderWidth, m_screenHeight);

				GlobalConstants.Instance.RightBorder = m_screenWidth - borderWidth;
				GlobalConstants.Instance.LeftBorder = borderWidth;
			}
			else
			{
				m_drawBorders = false;
			}
		}
		else if (screenRatio < m_targetRatio )
		{
			// Узкий формат
			float screenRequiredHeight = m_screenWidth / m_targetRatio; 
			float borderWidth = (m_screenHeight - screenRequiredHeight) * 0.5f;

			if (borderWidth > m_screenHeight * 0.01f)
			{
				m_border1Rect.Set(0,0, m_screenWidth, borderWidth);
				m_border2Rect.Set(0, m_screenHeight - borderWidth, m_screenWidth, borderWidth);
				GlobalConstants.Instance.TopBorder = m_screenHeight - borderWidth;
			}
			else
			{
				m_drawBorders = false;
			}
			
		}
		else
		{
			// формат совпадает
			m_drawBorders = false;
		}
	}

	void DrawBorders()
	{
		DrawQuad(m_border1Rect);
		DrawQuad(m_border2Rect);
	}

	void DrawQuad(Rect position)
	{
		Texture2D textureToDraw = m_blackTexture;
		if (m_showSideTextures)
			textureToDraw = m_texture;

		GUI.skin.box.normal.background = textureToDraw;

		// The texture coordinates reduce to the rect width divided by the camera pixel width. Max
		// avoids dividing by zero.
		var scaleFactor = textureToDraw.width / Mathf.Max(0.001f, Camera.current.pixelWidth);

		GUI.DrawTextureWithTexCoords(position, textureToDraw, new Rect(0, 0, scaleFactor * position.width / textureToDraw.width, scaleFactor * position.height / textureToDraw.height));
	}
}
