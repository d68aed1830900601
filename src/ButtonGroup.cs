/*
 * Reports and sets which button in a shared list holds navigation selection, clearing every
 * button's flag before marking the one at the chosen index.
 */
using System.Collections.Generic;

public class ButtonGroup:FlxBasic
{
  public List<Flixel.Button> buttons;

  public void Construct(List<Flixel.Button> buttons)
  {
    Construct();
    this.buttons = buttons;
  }

  public int selectedIndex
  {
    get
    {
      for (int index = 0; index < this.buttons.Count; ++index)
      {
        if (this.buttons[index].isSelectedByNavigation)
          return index;
      }
      // With no button selected this returns 0, the same as the first button.
      return 0;
    }
    set
    {
      for (int index = 0; index < this.buttons.Count; ++index)
        this.buttons[index].isSelectedByNavigation = false;
      for (int index = 0; index < this.buttons.Count; ++index)
      {
        if (index == value)
          this.buttons[index].isSelectedByNavigation = true;
      }
    }
  }
}
