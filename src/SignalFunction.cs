using UnityEngine;

/* A function to call from the inspector: the message functionName is sent to the target */
[System.Serializable]
public class SignalFunction
{
	public GameObject target;
	public string functionName;
	
	public void Invoke()
	{
		target.SendMessage(functionName);
	}
}
