using UnityEngine;

/// <summary>
/// The premium shop and free-stuff pages: the close button or the back key closes the page.
/// </summary>
public class PremiumShopController : MonoBehaviour
{
	void OnEnable()
	{
		EventsManager.onPhysicalBackPressE += OnClose;
	}

	void OnDisable()
	{
		EventsManager.onPhysicalBackPressE -= OnClose;
	}

	void OnClose()
	{
		AudioController.Play("button_back");
		EventsManager.OnPremiumShopClose();
		Destroy(gameObject);
	}
}
