/*
 * Enums for tween playback settings; Direction and DisableCondition start at -1 for the reverse
 * case, so the following members take 0 and 1, and Trigger lists input events.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1, 
		Toggle, 
		Forward
	}
	public enum DisableCondition
	{
		DisableAfterReverse = -1, 
		DoNotDisable, 
		DisableAfterForward
	}
	public enum EnableCondition
	{
		DoNothing, 
		EnableThenPlay
	}
	public enum Trigger
	{
		OnClick, 
		OnHover, 
		OnPress, 
		OnHoverTrue, 
		OnHoverFalse, 
		OnPressTrue, 
		OnPressFalse, 
		OnActivate, 
		OnActivateTrue, 
		OnActivateFalse, 
		OnDoubleClick, 
		OnSelect, 
		OnSelectTrue, 
		OnSelectFalse
	}
}
