/// <summary>
/// Swipe results; None is zero, meaning no left or right swipe.
/// </summary>
public enum SwipeDirectionEnum
{
  None,
  SwipeLeft,
  SwipeRight,
}
