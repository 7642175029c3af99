/*
 * Initializes the assigned invoker on Awake and calls its Invoke on every click of the required
 * Button.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SingletonButtonInvoker : MonoBehaviour 
{

	Button _button;
	public SingletonInvoker _invoker;
	
	void Awake () 
	{
		_button = GetComponent<Button>();
		_invoker.Init();
		_button.onClick.AddListener(()=>{_invoker.Invoke();});
	}
}
