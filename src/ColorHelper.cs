/*
 * Sets the camera background and road material, either from a scene color entry found by id or,
 * failing that, from a random matched camera and road color pair. Awake must index the road
 * textures by name before LoadEnvironment runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorHelper : MonoBehaviour {
    public List<Color> camColor;
    public List<Color> roadColor;

    public List<Texture2D> roadTextures;
    private Dictionary<string, Texture2D> roadTextureDic;
    public Camera m_camera;
    public Material m_roadMat;
    public scenecolorData m_scenecolorData;
    void Awake() {
        roadTextureDic = new Dictionary<string, Texture2D>();
        roadTextureDic.Clear();
        for (int i = 0; i < roadTextures.Count; i++) {
            // Texture names must be unique, because Add throws on a repeated name.
            roadTextureDic.Add(roadTextures[i].name, roadTextures[i]);
        }
    }

    public void RandomColor() {
        // One index picks both colors, so roadColor needs at least as many entries as camColor.
        int randNum = UnityEngine.Random.Range(0, camColor.Count);
        m_camera.backgroundColor = camColor[randNum];
        m_roadMat.SetColor("_Color", roadColor[randNum]);
    }
    /// <summary>
    /// 加载场景
    /// </summary>
    public void LoadEnvironment(int scenecolorId) {
        m_scenecolorData = Table<scenecolorData>.Find(scenecolorId);
        if (m_scenecolorData == null) {
            RandomColor();
            Debug.Log("没有该场景方案");
            return;        
        }
        // The channels are stored as 0 to 255 and scaled to 0 to 1, so 128 becomes about 0.502.
        m_camera.backgroundColor = new Color(m_scenecolorData.R / 255f, m_scenecolorData.G / 255f, m_scenecolorData.B / 255f);
        m_roadMat.mainTexture = roadTextureDic[m_scenecolorData.texture];

    }
    void Start () {
		
	}
	
	void Update () {
		
	}
}
