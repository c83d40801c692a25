/*
 * Fills one leaderboard row: the name and score go straight to their labels, and the rank picks
 * the background sprite and whether the number is printed.
 */
using UnityEngine;

public class ScoreButton : MonoBehaviour
{
    public UILabel rank_Label;
    public UILabel playerName_Label;
    public UILabel playerScore_Label;
    public UISprite rank_Sprite;

    public UISprite myScore;

    public void SetValue(int rank, string _Nmae, string _Score)
    {
        playerName_Label.text = _Nmae;
        playerScore_Label.text = _Score;
        // Ranks 3 and below print no number, since they use a rank sprite; rank 7 prints "7".
        if (rank <= 3)
        {
            rank_Label.text = string.Empty;
        }
        else
        {
            rank_Label.text = rank.ToString();
        }

        switch (rank)
        {
            case 0:
                rank_Sprite.spriteName = "HighScore_playerdiban";
                // Rank 0 is the only case that turns on myScore.
                myScore.enabled = true;
                break;
            case 1:
                rank_Sprite.spriteName = "HighScore_rank1";
                break;
            case 2:
                rank_Sprite.spriteName = "HighScore_rank2";
                break;
            case 3:
                rank_Sprite.spriteName = "HighScore_rank3";
                break;
            default:
                rank_Sprite.spriteName = "HighScore_otherdiban";
                break;
        }
        // Resizes the sprite to its native size after the name change.
        rank_Sprite.MakePixelPerfect();
    }
}
