/*
 * Sets up three hero slots (top, center, bottom) on this object. Awake spawns one Fangzhiwunv
 * effect at each Effect_ child. For each non-empty hero name in ParameterManager it also spawns a
 * Show prefab parented under the matching Pos_ child. Update keeps the static playerNum equal to
 * the children under the three slots. StartBlingBling plays effects only over empty slots.
 */
using UnityEngine;

public class ReformController : MonoBehaviour {

    public static int playerNum = 0;

    Vector3 topEff;
    Vector3 centerEff;
    Vector3 bottomEff;

    Transform topPos;
    Transform centerPos;
    Transform bottomPos;

    GameObject top;
    GameObject center;
    GameObject bottom;

    GameObject wunvEff;
    GameObject[] _Eff;

    ParticleSystem[] effect;

    Vector3 _Pos;

    /// <summary>
    /// Set in Awake to the latest instance; SelectHouse calls DestroyEffect through it.
    /// </summary>
    public static ReformController instance;

    void Awake()
    {
        instance = this;

        _Eff = new GameObject[3];
        effect = new ParticleSystem[3];
        
        wunvEff = Resources.Load("Prefabs/Effect/Fangzhiwunv") as GameObject;

        topPos = transform.FindChild("Pos_Top");
        centerPos = transform.FindChild("Pos_Center");
        bottomPos = transform.FindChild("Pos_Bottom");

        topEff = transform.FindChild("Effect_Top").position;
        // Effects are spawned unparented at the marker positions, so they must be removed
        // explicitly with DestroyEffect.
        _Eff[0] = Instantiate(wunvEff, topEff, Quaternion.identity) as GameObject;
        effect[0] = _Eff[0].GetComponentInChildren<ParticleSystem>();

        centerEff = transform.FindChild("Effect_Center").position;
        _Eff[1] = Instantiate(wunvEff, centerEff, Quaternion.identity) as GameObject;
        effect[1] = _Eff[1].GetComponentInChildren<ParticleSystem>();

        bottomEff = transform.FindChild("Effect_Bottom").position;
        _Eff[2] = Instantiate(wunvEff, bottomEff, Quaternion.identity) as GameObject;
        effect[2] = _Eff[2].GetComponentInChildren<ParticleSystem>();
        

        // An empty name leaves the slot without a hero. A null name would throw, since Equals is
        // called on it.
        if (!ParameterManager.topHeroName.Equals(string.Empty))
        {
            _Pos = topPos.position;
            // Places the hero 0.5 units along negative z from the slot.
            _Pos.z -= 0.5f;
            top = Instantiate(Resources.Load("Prefabs/HeroShow/" + ParameterManager.topHeroName + "Show"), _Pos, Quaternion.identity) as GameObject;
            // Parenting under the slot is what makes the hero count in childCount for playerNum
            // and StartBlingBling.
            top.transform.parent = topPos;
        }
        if (!ParameterManager.centerHeroName.Equals(string.Empty))
        {
            _Pos = centerPos.position;
            _Pos.z -= 0.5f;
            center = Instantiate(Resources.Load("Prefabs/HeroShow/" + ParameterManager.centerHeroName + "Show"), _Pos, Quaternion.identity) as GameObject;
            center.transform.parent = centerPos;
        }
        if (!ParameterManager.bottomHeroName.Equals(string.Empty))
        {
            _Pos = bottomPos.position;
            _Pos.z -= 0.5f;
            bottom = Instantiate(Resources.Load("Prefabs/HeroShow/" + ParameterManager.bottomHeroName + "Show"), _Pos, Quaternion.identity) as GameObject;
            bottom.transform.parent = bottomPos;
        }        
    }

    void Update()
    {
        // Recomputed every frame: heroes in top and bottom only give 2. Any other child of the
        // slot transforms also counts.
        playerNum = topPos.childCount + centerPos.childCount + bottomPos.childCount;
    }

    /// <summary>
    /// Plays the effect only over slots with no child, so a filled slot stays quiet.
    /// </summary>
    public void StartBlingBling()
    {
        if (topPos.childCount == 0)
        {
            effect[0].Play();
        }
        if (centerPos.childCount == 0)
        {
            effect[1].Play();
        }
        if (bottomPos.childCount == 0)
        {
            effect[2].Play();
        }
    }

    public void StopBlingBling()
    {
        effect[0].Stop();
        effect[1].Stop();
        effect[2].Stop();
    }

    /// <summary>
    /// After this, effect holds destroyed objects, so StartBlingBling and StopBlingBling must not
    /// be called again on this instance.
    /// </summary>
    public void DestroyEffect()
    {
        Destroy(_Eff[0]);
        Destroy(_Eff[1]);
        Destroy(_Eff[2]);
    }
}
