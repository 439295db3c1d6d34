/*
 * Shows one ball icon slot: SetId stores a ball number and shows the icon, or hides it for -1, and
 * the color methods switch the sprite between normal and the gray mask color.
 */
using UnityEngine;

public class BallSlot : MonoBehaviour {

    public UISprite icon_Sprite;
    public Color maskColor= new Color(0.54901963f,0.54901963f,0.54901963f,1f);
    public Color normalColor = Color.white;

    int fillId = -1;

	public void SetId(int id)
    {
        fillId = id;
        if (id == -1)
            Util3D.SetItemVisible(icon_Sprite, false, true);
        else
        {
            Util3D.SetItemVisible(icon_Sprite, true, true);
            // Sprite names count from zero, so ball 3 shows ball_icon2.
            icon_Sprite.spriteName = "ball_icon" + (fillId-1);
        }
    }


  public void UpdateColor(int id, int curPlayId)
  {
      if (curPlayId >= 0)
      {
          // Slots 0 to 6 light for player 0 and the rest for player 1; a negative curPlayId leaves
          // the color unchanged.
          if (id < 7)
          {
              icon_Sprite.color = curPlayId == 0 ? normalColor : maskColor;
          }
          else
          {
              icon_Sprite.color = curPlayId == 1 ? normalColor : maskColor;
          }
      }
  }

    public bool IsFilled()
    {
        return fillId != -1;
    }

    public void LightColor()
    {
        icon_Sprite.color = normalColor;
    }

    public void unlightColor()
    {
        icon_Sprite.color = maskColor;
    }
    

}
