/// <summary>
/// Shows a "PLAYER ID" text and a CONFIRM button, and confirming sends the text's current value to
/// RPServer.AuthenticateUser. The callback only logs success or the returned error, then switches
/// to TitleState either way, so a failed login does not keep the player on this screen.
/// </summary>
public class AuthenticationState : FlxState
{
    Flixel.Button confirmButton;
    FlxText userName;

    public AuthenticationState()
    {

    }

    public override void create()
    {
        base.create();

        // The label is also the value sent, so whatever its text holds at confirm time is used as
        // the ID.
        userName = FlxNew.CreateText<FlxText>(false);
        userName.Construct(0.0f, 200.0f, FlxG.height, "PLAYER ID", 32, true);

        add(userName);

        userName.alignment = "center";

        confirmButton = FlxNew.Create<Flixel.Button>(false);
        confirmButton.Construct(0, 300, "CONFIRM", onConfirmedName, 32, -1, "center");

        add(confirmButton);

        showCursor = true;
    }




    private void onConfirmedName()
    {
        RPServer.AuthenticateUser(userName.text, AuthenticateUserCallback);
    }

    public void AuthenticateUserCallback(NorsaRio.AuthResponse response)
    {
        if (response.failed)
        {
            log("Request failed - " + response.error);
        }
        else
        {
            log("Connected Successfuly!");
        }

        FlxG.switchState("TitleState", true, null);
    }

    public override void update()
    {
        base.update();
    }
}
