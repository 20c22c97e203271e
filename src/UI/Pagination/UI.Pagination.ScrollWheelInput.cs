/*
 * Polls the mouse scroll wheel every frame and raises OnScrollUp or OnScrollDown, at most once per
 * UpdateRate seconds of accumulated frame time.
 */
using System;
using UnityEngine;

namespace UI.Pagination
{
	public class ScrollWheelInput : MonoBehaviour
	{
		/// <summary>
		/// OnScrollUp event
		/// </summary>
		public Action OnScrollUp;
		/// <summary>
		/// OnScrollDown event
		/// </summary>
		public Action OnScrollDown;
		private float lastUpdated;
		/// <summary>
		/// Mouse wheel update rate
		/// </summary>
		public float UpdateRate = 0.125f;

		private void Update()
		{
			this.lastUpdated += Time.deltaTime;
			float axis = Input.GetAxis("Mouse ScrollWheel");
			// While paused, deltaTime is zero and the timer never grows, so a zero timeScale skips
			// the throttle.
			if (axis != 0f && (this.lastUpdated >= this.UpdateRate || Time.timeScale == 0f))
			{
				// A negative axis raises OnScrollUp.
				if (axis < 0f)
				{
					if (this.OnScrollUp != null)
					{
						this.OnScrollUp();
					}
				}
				else if (this.OnScrollDown != null)
				{
					this.OnScrollDown();
				}
				this.lastUpdated = 0f;
			}
		}
	}
}
