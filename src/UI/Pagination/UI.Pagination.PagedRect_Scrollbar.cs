using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.Pagination
{
/// <summary>
/// Scrollbar, which is used when you need to have scrollbar with ExecuteInEditMode
/// </summary>
	[ExecuteInEditMode]
	public class PagedRect_Scrollbar : Scrollbar
	{
		/// <summary>
		/// Must be assigned before any pointer event reaches this scrollbar, since every override
		/// below calls it without a null check.
		/// </summary>
		public PagedRect pagedRect;

		/// <summary>
		/// Delegate OnDrag event
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public override void OnDrag( PointerEventData eventData )
		{
			// Base runs first so the scrollbar value already reflects the drag when PagedRect
			// reads it.
			base.OnDrag( eventData );
			pagedRect.ScrollBarValueChanged();
		}

		/// <summary>
		/// Delegate OnPointerDown event
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public override void OnPointerDown( PointerEventData eventData )
		{
			base.OnPointerDown( eventData );
			// Press and release also notify, so a click without any drag still updates the page.
			pagedRect.ScrollBarValueChanged();
		}

		/// <summary>
		/// Delegate OnPointerUp event
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public override void OnPointerUp( PointerEventData eventData )
		{
			base.OnPointerUp( eventData );
			pagedRect.ScrollBarValueChanged();
		}
	}
}
