/*
 * Swaps a broken object for a repaired one: Awake shows only the broken one, and repair shows only
 * the repaired one.
 */
using UnityEngine;

public class ChangeSpriteObj : MonoBehaviour
{
    public GameObject brokeObj;
    public GameObject repairObj;
    private void Awake()
    {
        repairObj.SetActive(false);
        brokeObj.SetActive(true);
    }

    public void repair(){
        brokeObj.SetActive(false);
        repairObj.SetActive(true);
    }
}
