using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Окно предупреждения: заголовок, сообщение и кнопка ОК
/// </summary>
public class WarningScript : MonoBehaviour
{
	public Text Title;
	public Text Message;
	public Text OK;
	private GlobalParameters GP;

	void Start ()
	{
		gameObject.transform.SetParent(GameObject.Find ("Canvas").transform, false);
		gameObject.GetComponent<RectTransform> ().localPosition = GameObject.Find ("Fon").GetComponent<RectTransform> ().localPosition;
		GP = GameObject.Find ("GI").GetComponent<GlobalParameters> ();
		OK.text = GP.Lng [10];
	}

	/// <summary>
	/// прописывает заголовок и сообщение окна; вызывается до Start
	/// </summary>
	public void SetMessage(string title, string message){
		Title.text = title;
		Message.text = message;
	}

	/// <summary>
	/// Обработчик нажатия ОК кнопки.
	/// </summary>
	public void OKClick(){
		DestroyImmediate (this.gameObject);
	}
}
