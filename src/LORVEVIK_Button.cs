/*
 * Button subclass whose hover and click-up overrides both do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LORVEVIK_Button : LORVEVIK_ButtonBase
{

    public override void onHover()
    {

    }
    public override void onClickup()
    {

    }
}
