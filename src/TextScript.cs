using UnityEngine;

/// <summary>
/// Wraps a TextMesh. It switches to a Korean font when that language is set and can mirror its text
/// into a shadow child.
/// </summary>
public class TextScript : MonoBehaviour {

	//para cambiar de idioma
	private Font origFont;
	private Material origMaterial;
	private float origSize;
	private TextMesh textMesh;
	private MeshRenderer meshRenderer;
	
	public Font koreanFont;
	public bool changeKorean = true;
	
	//Sombra
	public bool hasShadow = false;
	private GameObject shadowObj;
	private TextMesh shadowMesh;
	public Color shadowColor = Color.black;
	public float OffsetX = 0.02f;
	public float OffsetY = -0.02f;
	
	//para menus principalmente, 
	//para no volver a modificar todos los mensajes
	private void Awake() {
		textMesh = GetComponent<TextMesh>();
		meshRenderer = GetComponent<MeshRenderer>();
		// The original font, material and size are captured once here so that changeText can
		// restore them after leaving Korean.
		if(changeKorean) {
			// Loaded from Resources, so it replaces any font set in the inspector.
			koreanFont = Resources.Load("KoreanFont") as Font;
            origSize = textMesh.characterSize;
			origFont = textMesh.font;
			origMaterial = meshRenderer.renderer.sharedMaterial;
		}
		//cuando estamos trabajando en el editor del unity no funciona si no creamos el obj
		//shadowMesh lo creamos manualmente, no hace falta editar en el editor
		if(hasShadow) {
			// The shadow is built only here. Setting hasShadow true after Awake leaves shadowMesh
			// null for changeText and updateLayers.
			shadowObj = new GameObject("shadow", typeof(TextMesh));
			shadowObj.transform.parent = transform;
			shadowObj.transform.localScale = new Vector3(1, 1, 1);
			// Offset 0.02 right and down, and 0.05 further along z, so it sits behind the main
			// text.
			shadowObj.transform.localPosition = new Vector3(OffsetX,OffsetY,0.05f);
			this.shadowMesh = shadowObj.GetComponent<TextMesh>();
			MeshRenderer shadowRenderer = shadowMesh.GetComponent<MeshRenderer>();
			shadowRenderer.sharedMaterial = meshRenderer.sharedMaterial;
			shadowRenderer.castShadows = false;
			shadowRenderer.receiveShadows = false;
			// Copied so the shadow draws in the same sorting layer as the text.
			shadowRenderer.sortingLayerID = meshRenderer.sortingLayerID;
			shadowRenderer.sortingLayerName = meshRenderer.sortingLayerName;
			shadowMesh.color = shadowColor;
			shadowMesh.text = textMesh.text;
			shadowMesh.alignment = textMesh.alignment;
			shadowMesh.anchor = textMesh.anchor;
			shadowMesh.characterSize = textMesh.characterSize;
			shadowMesh.font = textMesh.font;
			shadowMesh.fontSize = textMesh.fontSize;
			shadowMesh.fontStyle = textMesh.fontStyle;
			shadowMesh.richText = textMesh.richText;
			shadowMesh.tabSize = textMesh.tabSize;
			shadowMesh.lineSpacing = textMesh.lineSpacing;
			shadowMesh.offsetZ = textMesh.offsetZ;
		}
	}

	// Use this for initialization
	void Start () {		
	}
	
	/// <summary>
	/// Call this after moving the text to another sorting layer, because the shadow does not follow
	/// on its own. It needs hasShadow.
	/// </summary>
	public void updateLayers() {
		shadowMesh.GetComponent<MeshRenderer>().sortingLayerID = meshRenderer.sortingLayerID;
		shadowMesh.GetComponent<MeshRenderer>().sortingLayerName = meshRenderer.sortingLayerName;
	}
	
	public void changeText(string s) {
		if(changeKorean) {
			// languageNum 2 is Korean.
			if(GameData.languageNum == 2) { //si el idioma es coreano, se cambia la fuente
				textMesh.font = koreanFont;
				//esto en si es un lÃ­o, pero para mantener la escala vamos bien
				textMesh.GetComponent<MeshRenderer>().sharedMaterial = koreanFont.material;
				// Korean glyphs use 1.6 times the original size, so 0.1 becomes 0.16.
				textMesh.characterSize = origSize*1.6f;
			} else { //si no coreano restauramos los datos para cualquier fuente latina
				textMesh.font = origFont;
				textMesh.characterSize = origSize;
				textMesh.GetComponent<MeshRenderer>().sharedMaterial = origMaterial;
				textMesh.GetComponent<MeshRenderer>().sharedMaterial = origMaterial;
			}
		}
		// Copied after any font swap so the shadow always matches the main text's font, material
		// and size.
		if(hasShadow) {
			shadowMesh.font = textMesh.font;
			shadowMesh.GetComponent<MeshRenderer>().sharedMaterial = textMesh.GetComponent<MeshRenderer>().renderer.sharedMaterial;
			shadowMesh.characterSize = textMesh.characterSize;
			shadowMesh.text = s;
		}
		textMesh.text = s;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
