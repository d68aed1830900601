/// <summary>
/// Electric plane that breaks away whenever the player comes within 200 units.
/// </summary>
public class AirPlaneAvoidsWhenNear : AirPlane
{
	protected override MoveLogic createMoveLogic()
	{
		AirplaneMoveLogicAvoidWhenNear logic = FlxNew.Create<AirplaneMoveLogicAvoidWhenNear>(false);
		logic.Construct();
		return logic;
	}
}
