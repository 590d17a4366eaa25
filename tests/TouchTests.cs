/*
 * These tests check SimplyTouch's dispatch in the title scene: listener order by priority, a
 * listener removing itself while it is called, and a touch marked used being filtered out. They
 * also check an STColliderButton's press and cancel events when the pointer is dragged off before
 * release.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>SimplyTouch's delivery and the collider buttons it serves, in the title scene.</summary>
public class TouchTests
{
	[Fact]
	public void ListenersAreServedByPriorityOneMayLeaveWhileCalledAndATakenTouchIsFilteredOut()
	{
		Play.Start(Scenes.Title);
		List<string> order = new List<string>();
		STTouch seenByLow = null;
		SimplyTouch touch = SingleBehaviour<SimplyTouch>.Instance;
		// The listeners are added out of order, and dispatch runs them GUI first, then FOOD, then
		// LAST.
		touch.AddTouchDelegate(t => { order.Add("low"); seenByLow = SimplyTouch.FilterTouch(t, STTouchState.Press); }, TouchPriority.LAST);
		// Marking the press used here makes the LAST listener's filter return null.
		touch.AddTouchDelegate(t => { order.Add("high"); SimplyTouch.FilterTouch(t, STTouchState.Press).Used = true; }, TouchPriority.GUI);
		SimplyTouch.OnTouchDelegate once = null;
		// once removes itself during dispatch, and the remaining listeners are still called.
		once = t => { order.Add("once"); touch.RemoveTouchDelegate(once); };
		touch.AddTouchDelegate(once, TouchPriority.FOOD);
		Play.Input("frames 3", "mouse 10 10 down");
		Assert.Equal(new[] { "high", "once", "low" }, order.GetRange(0, 3));
		Assert.Null(seenByLow);
		// With true as the third argument, the used press is still returned, while a Hold filter
		// finds nothing on a fresh press.
		Assert.NotNull(SimplyTouch.FilterTouch(touch.GetLastActiveTouch(), STTouchState.Press, true));
		Assert.Null(SimplyTouch.FilterTouch(touch.GetLastActiveTouch(), STTouchState.Hold, true));
	}

	[Fact]
	public void AColliderButtonPressesReleasesAndCancelsWhenDraggedOff()
	{
		Play.Start(Scenes.Title);
		Play.Input("frames 40", "click PlayButton", "frames 150");
		STColliderButton plate = Commands.Find("GIRLPlate").GetComponent<STColliderButton>();
		List<string> events = new List<string>();
		plate.OnSTColliderButtonPress += (b, t) => events.Add("press");
		plate.OnSTColliderButtonCancel += (b, t) => events.Add("cancel");
		// With rollout off, leaving the button cancels the press.
		plate.AllowRollout = false;
		Vector3 p = Camera.main.WorldToScreenPoint(plate.transform.position);
		Commands.Mouse(p.x, p.y, "down");
		Assert.True(plate.IsDown);
		Commands.Mouse(p.x, p.y + 300, "move");
		Commands.Mouse(p.x, p.y + 300, "up");
		Assert.Equal(new[] { "press", "cancel" }, events);
		// The cancel means the plate's tap never starts a load.
		Assert.False(Play.Printed("load: LoadingScene"));
	}
}
