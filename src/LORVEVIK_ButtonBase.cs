using UnityEngine;

/// <summary>
/// Touch button: a press shows the clicked sprite from the button's own atlas and calls onHover;
/// the release brings the normal sprite back and calls onClickup only over the same object.
/// </summary>
public class LORVEVIK_ButtonBase : LORVEVIK_TouchMono
{
    private string clickImage;
    private int normalIndex = -1;

    /// <summary>
    /// Registers the button for every game state, and for CLICK_UP also for the release hit test.
    /// </summary>
    public void RegisterEvent(string image, int type)
    {
        clickImage = image;
        RegisterState(LORVEVIK_TouchMode.GameAll);
        if (type == LORVEVIK_Type.CLICK_UP)
        {
            RegisterKey(LORVEVIK_TouchState.KeyUp);
        }
    }

    public override void onTouchDown()
    {
        exSprite sprite = GetComponent<exSprite>();
        if (sprite && sprite.atlas != null)
        {
            int index = sprite.atlas.GetIndexByName(clickImage);
            if (index >= 0)
            {
                normalIndex = sprite.index;
                sprite.SetSprite(sprite.atlas, index);
            }
        }
        onHover();
    }

    public override void onTouchUp()
    {
        exSprite sprite = GetComponent<exSprite>();
        if (sprite && normalIndex >= 0)
        {
            sprite.SetSprite(sprite.atlas, normalIndex);
            normalIndex = -1;
        }
        if (LORVEVIK_TouchUpdate.HitID == gameObject.GetInstanceID())
        {
            onClickup();
        }
    }

    public virtual void onHover()
    {

    }
    public virtual void onClickup()
    {

    }
}
