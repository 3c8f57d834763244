/*
 * At start it disables each child lift button whose floor equals the floor the level selector
 * reports.
 */
using UnityEngine;

public class LiftPanel : MonoBehaviour
{
    private LiftPanelBtn[] btns;

    private void Start()
    {
        btns = GetComponentsInChildren<LiftPanelBtn>();

        foreach(LiftPanelBtn btn in btns)
        {
            if(btn.Floor == LevelSelector.Instance.Floor)
            {
                btn.Deactivate();
            }
        }
    }
}
