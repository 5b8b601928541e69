using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Lives on _PersistingContainer and shows every "OnShowToast" text on one toast: fade in, stay,
/// fade out. A new toast replaces the text and starts the cycle again.
/// </summary>
public class UIManager : MonoBehaviour
{
	public CanvasGroup ToastCanvasGroup;
	public Text ToastText;

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnShowToast");
		ToastCanvasGroup.alpha = 0f;
	}

	void OnShowToast(Notification notification)
	{
		string text = NotificationUtilities.GetStringFromSimpleHashTableWarpper(notification.data);
		Debug.Log("UIManager.OnShowToast() - " + text);
		ToastText.text = text;

		// Started by name so the next toast can stop this one.
		StopCoroutine("AnimateToast");
		StartCoroutine("AnimateToast");
	}

	private IEnumerator AnimateToast()
	{
		// Fades in from the current alpha, so a toast cut short does not flash.
		while (ToastCanvasGroup.alpha < 1f)
		{
			ToastCanvasGroup.alpha = Mathf.Clamp01(ToastCanvasGroup.alpha + Time.smoothDeltaTime / Constants.ToastTransitionTime);
			yield return null;
		}

		yield return new WaitForSeconds(Constants.ToastShownTime);

		while (ToastCanvasGroup.alpha > 0f)
		{
			ToastCanvasGroup.alpha = Mathf.Clamp01(ToastCanvasGroup.alpha - Time.smoothDeltaTime / Constants.ToastTransitionTime);
			yield return null;
		}
	}
}
