namespace AnimationOrTween
{
	/// <summary>
	/// Which direction to animate the values.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signs: -1 plays backward, 1 forward, 0 toggles from the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do with the game object when the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so a finished play disables only when its direction equals the
		/// value.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when an animation is triggered by the toggle-able state
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Which event should trigger the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The True and False variants fire only on that state of the event; the plain names fire
		/// on either.
		/// </summary>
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
		OnSelectFalse,
	}
}
