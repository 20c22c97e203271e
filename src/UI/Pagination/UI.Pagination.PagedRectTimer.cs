using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Pagination
{
    /// <summary>
    /// Holds a target time, the action and the behaviour it runs in.
    /// </summary>
    internal class DelayedEditorAction
    {
        internal double TimeToExecute;
        internal Action Action;
        internal MonoBehaviour ActionTarget;

        public DelayedEditorAction(double timeToExecute, Action action, MonoBehaviour actionTarget)
        {
            TimeToExecute = timeToExecute;
            Action = action;
            ActionTarget = actionTarget;
        }
    }
    /// <summary>
    /// Timer class
    /// </summary>
    public static class PagedRectTimer
	{
    private static void EditorUpdate() { }

		/// <summary>
		/// Iniitiate a delayed call with access to a target behaviour to run it in
		/// </summary>
		/// <param name="delay">The delay in IN GAME seconds</param>
		/// <param name="action">Action.</param>
		/// <param name="actionTarget">The monobehaviour to start the coroutine in, will not run if inactive</param>
		public static void DelayedCall(float delay, Action action, MonoBehaviour actionTarget)
		{
			// Outside play mode, or with an inactive target, the action is silently dropped and
			// never queued for later.
			if (Application.isPlaying && actionTarget.gameObject.activeInHierarchy)
			{
				// The coroutine belongs to the target, so disabling or destroying it stops the
				// action from running.
				actionTarget.StartCoroutine(_DelayedCall(delay, action));
			}
		}

		// Waits for IN GAME seconds
		private static IEnumerator _DelayedCall(float delay, Action action)
		{
			// WaitForSeconds follows Time.timeScale, so at time scale 0 the action never runs.
			yield return new WaitForSeconds(delay);
			action();
		}
	}
}
