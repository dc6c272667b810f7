/*
 * Drives the world-dialogue button through one of two animators and passes clicks on to the game
 * manager's button manager. Start registers this controller with the manager and picks the
 * animator for the last selected field; OnDisable unregisters it, so the manager falls back to its
 * null controller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	public class WorldSerihuButtonController : MonoBehaviour, IWorldSerihuButtonController
	{

		[SerializeField]
		private Animator karasuAnim;

		[SerializeField]
		private Animator haneAnim;
		[SerializeField]
		private Image buttonImage;

		private Animator anim;

		private void Awake()
		{
			MyLogger.Log("WorldSerihuButtonController.Awake Called.");

		}

		// Start is called before the first frame update
		void Start()
		{
	
			MyLogger.Log("WorldSerihuButtonController.Start Called.");

			GameManager.Instance.WorldSerihuButtonManager.SetWorldSerihuButtonController(this);

			// Home and Sweets use the hane animator, and Park, Shrine and Neon use the karasu one;
			// the unused animator's object is deactivated.
			switch (GameManager.Instance.SaveData.LastSelectedField())
			{
				case Fields.Home:
				case Fields.Sweets:
					anim = haneAnim;
					haneAnim.gameObject.SetActive(true);
					karasuAnim.gameObject.SetActive(false);
					break;

				case Fields.Park:
				case Fields.Shrine:
				case Fields.Neon:
					anim = karasuAnim;
					haneAnim.gameObject.SetActive(false);
					karasuAnim.gameObject.SetActive(true);
					break;
			}

			// Replaces the Inspector-assigned image with the Image under the chosen animator, so
			// ShowImage and HideImage act on the visible variant.
			buttonImage = anim.GetComponentInChildren<Image>();
		}

		private void OnDisable()
		{
			MyLogger.Log("WorldSerihuButtonController.OnDisable Called.");
			GameManager.Instance.WorldSerihuButtonManager.SetWorldSerihuButtonController(null);
		}

		public void In()
		{
			MyLogger.Log("WorldSerihuButtonController.In Called.");
			// Setting one trigger and clearing the opposite one stops a still-pending In or Out
			// from firing afterwards.
			anim.SetTrigger("In");
			anim.ResetTrigger("Out");
		}

		public void Out()
		{
			MyLogger.Log("WorldSerihuButtonController.Out Called.");
			anim.SetTrigger("Out");
			anim.ResetTrigger("In");
		}

		public void Reset()
		{
			MyLogger.Log("WorldSerihuButtonController.Reset Called.");
			// Both direction triggers are cleared before Reset is set, so only the reset
			// transition stays pending.
			anim.ResetTrigger("Out");
			anim.ResetTrigger("In");
			anim.SetTrigger("Reset");
		}

		public void ShowImage()
		{
			buttonImage.enabled = true;
		}

		public void HideImage()
		{
			buttonImage.enabled = false;
		}

		public void ButtonClicked()
		{
			MyLogger.Log("WorldSerihuButtonController.ButtonClicked Called.");
			GameManager.Instance.WorldSerihuButtonManager.WorldSerihuButtonClickedCallback();
		}
	}
}
