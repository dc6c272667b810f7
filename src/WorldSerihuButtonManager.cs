/*
 * Decides when the world-dialogue button appears, how long it stays and what a click does, through
 * whatever controller is registered. EventCountDown shows the button when it is controllable, not
 * already showing, not cooling down, and a next line is available. Update closes the button after
 * LIFETIME seconds, and a click starts the next line on the front UI and then closes it. Closing
 * plays the out animation 7 seconds later and blocks new showings and clicks for 10 seconds.
 */
using System.Collections;
using UnityEngine;

namespace naichilab
{
	public class WorldSerihuButtonManager : MonoBehaviour, IWorldSerihuButtonManager
	{

		private const float LIFETIME = 20f;
		private IWorldSerihuButtonController controller;
		private bool buttonControllable;
		private bool buttonIsShowing;
		private bool buttonUsed;
		private float buttonShowStartTime;

		private void Awake()
		{

			MyLogger.Log("WorldSerihuButtonManager.Awake");
			// Starts with a null controller so that calls made before the scene controller
			// registers still have a target.
			controller = new NullWorldSerihuButtonController();
		}

		public void SetWorldSerihuButtonController(IWorldSerihuButtonController controller)
		{
			MyLogger.Log("WorldSerihuButtonManager.SetWorldSerihuButtonController " + controller);
			// Null arrives when the scene controller is disabled, and a null controller takes its
			// place so later calls stay valid.
			if (controller == null)
			{
				this.controller = new NullWorldSerihuButtonController();
				return;
			}

			this.controller = controller;
		}

		public void SetWorldSerihuButtonControllable(bool value)
		{
			MyLogger.Log("WorldSerihuButtonManager.SetWorldSerihuButtonControllable " + value.ToString());
			if (controller != null)
			{
				// Resets the animator state each time controllability changes, before the flag is
				// stored.
				controller.Reset();
			}

			this.buttonControllable = value;
		}

		public void ImageVisible(bool visible)
		{
			if (visible)
			{
				controller.ShowImage();
			}
			else
			{
				controller.HideImage();
			}

		}

		public void EventCountDown()
		{
			MyLogger.Log("WorldSerihuButtonManager.EventCountDown");

			if (!buttonControllable)
			{
				return;
			}

			if (buttonIsShowing)
			{
				return;
			}

			if (buttonUsed)
			{
				return;
			}


			var nextSerihu = GameManager.Instance.WorldSerihuDictionaty.GetNextWorldSerihu();

			if (nextSerihu != null)
			{
				ShowButton();
			}

		}

		private void ShowButton()
		{
			MyLogger.Log("WorldSerihuButtonManager.ShowButton");
			buttonIsShowing = true;
			buttonShowStartTime = Time.time;
			buttonUsed = false;
			controller.In();
		}

		private void CloseButton()
		{
			MyLogger.Log("WorldSerihuButtonManager.CloseButton");
			// Example: closed at t=120, the Out trigger fires near t=127 and buttonUsed clears
			// near t=130.
			StartCoroutine(Out());
			buttonIsShowing = false;
			buttonUsed = true;
			StartCoroutine(ResetUsed());
		}

		private IEnumerator Out()
		{
			yield return new WaitForSeconds(7f);
			controller.Out();
		}

		private IEnumerator ResetUsed()
		{
			MyLogger.Log("WorldSerihuButtonManager.ResetUsed");
			yield return new WaitForSeconds(10f);

			buttonUsed = false;
		}

		public void WorldSerihuButtonClickedCallback()
		{

			MyLogger.Log("WorldSerihuButtonManager.WorldSerihuButtonClickedCallback called");
			if (!buttonControllable)
			{
				return;
			}

			// Clicks during the 10-second cooldown after a close are ignored.
			if (buttonUsed)
			{
				return;
			}
			MyLogger.Log("WorldSerihuButtonManager.WorldSerihuButtonClickedCallback called2");

			var nextSerihu = GameManager.Instance.WorldSerihuDictionaty.GetNextWorldSerihu();
	
			if (nextSerihu != null)
			{
				GameManager.Instance.FrontUIManager.StartWorldSerihu(nextSerihu);
			}

			CloseButton();
		}

		private void Update()
		{
			if (!buttonIsShowing)
			{
				return;
			}

			if (buttonUsed)
			{
				return;
			}


			// Example: a button shown at t=100 closes on the first frame after t=120.
			if (buttonShowStartTime + LIFETIME < Time.time)
			{
				MyLogger.Log("WorldSerihuButtonManager.Timeout");
				CloseButton();
			}


		}
	}
}
