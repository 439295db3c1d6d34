/*
 * Loads the sixteen ball textures, stored under BallTexs by index 0 to 15, plus two pick-marker
 * textures, and returns a ball's texture by id.
 */
using UnityEngine;

public class TexResourceMgr
{
    public const int BALL_NUM = 16;

    public Texture[] m_BallTextures;
    public Texture pickGreen_Tex;
    public Texture pickRed_Tex;

    public TexResourceMgr()
    {

    }

    public void Load()
    {
        m_BallTextures = new Texture[BALL_NUM];
        for (int i = 0; i < BALL_NUM; i++)
        {
            m_BallTextures[i] = Resources.Load("BallTexs/" + i) as Texture;
        }

        pickGreen_Tex = Resources.Load("Texs/Pick_green") as Texture;
        pickRed_Tex = Resources.Load("Texs/Pick_red") as Texture;

    }

    /// <summary>
    /// The id indexes the array directly, so values outside 0 to 15 throw, and a call before Load
    /// hits a null array.
    /// </summary>
    public Texture GetBallTexById(int id)
    {
        return m_BallTextures[id];
    }


}
