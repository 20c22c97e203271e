using UnityEngine;

namespace UI.Pagination
{
	/// <summary>
	/// Viewport class. This is used when you need to manual fix your viewport.
	/// </summary>
	[ExecuteInEditMode]
	public class Viewport : MonoBehaviour
	{
		private PagedRect _pagedRect;

		/// <summary>
		/// Initialise the specified PagedRect.
		/// </summary>
		/// <param name="pagedRect">Paged rect.</param>
		public void Initialise(PagedRect pagedRect)
		{
			this._pagedRect = pagedRect;
		}
		/// <summary>
		/// Raises the rect transform dimensions change event.
		/// </summary>
		private void OnRectTransformDimensionsChange()
		{
			// Size changes before Initialise are ignored. ExecuteInEditMode means this also fires
			// in the editor.
			if (this._pagedRect == null)
			{
				return;
			}
			this._pagedRect.ViewportDimensionsChanged();
		}
	}
}
