using UnityEngine;

/// <summary>
/// The "+N" coins shown where a zombie died (PlusCoin prefab): it rises a little and is gone after
/// lifeTime seconds.
/// </summary>
public class GetCoinGizmo : MonoBehaviour {

	public float riseSpeed = 0.5f;
	public float lifeTime = 1f;

	void Start() {
		Destroy(gameObject, lifeTime);
	}

	void Update() {
		transform.Translate(new Vector3(0f, riseSpeed * Time.deltaTime, 0f));
	}

	public void setMoney(int money) {
		TextMesh textMesh = GetComponent<TextMesh>();
		if(textMesh != null) {
			textMesh.text = "+" + money;
		}
	}
}
