/*
 * Plays a skill banner once: a position tween slides forward for two seconds, reverses for 1.5
 * seconds, then the whole object is destroyed. Awake starts this itself, so the object is gone
 * about 3.5 seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class SkillEffect : MonoBehaviour {

    public UITexture heroImage;                 //英雄头像
    public UITexture effectImage;               //技能光效
    private TweenPosition skillEffect;
    private PathologicalGames.SpawnPool pool;
    void Awake()
    {
        // Replaces any inspector value with the first UITexture in this object or its children.
        heroImage = GetComponentInChildren<UITexture>();
        skillEffect = GetComponentInChildren<TweenPosition>();
        // The tween's end x becomes the hero image's world x.
        skillEffect.to.x = heroImage.transform.position.x;
        StartCoroutine(SkillTween());
    }

    void Start()
    {
        
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// The string is ignored; a second run overlaps the first, which still destroys the object on
    /// its own schedule.
    /// </summary>
    public void StartSkillEffect(string str)
    {
        StartCoroutine(SkillTween());
    }

    
    IEnumerator SkillTween()
    {
        // ResetToBeginning runs after PlayForward, so the reset uses the forward direction and the
        // tween restarts from its start.
        skillEffect.PlayForward();
        skillEffect.ResetToBeginning();
        skillEffect.enabled = true;
        yield return new WaitForSeconds(2f);
        skillEffect.PlayReverse();
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
