using UnityEngine;

/// <summary>
/// Shows a dungeon stat as stars: Star1..Star5 lit up to the stars of the value at this extend,
/// and marked up to the stars reached at the grade's maximum extend. Value shows "value/max".
/// </summary>
public class StarGauge : MonoBehaviour
{
    public const int MAX_STAR = 5;

    public void SetGauge(DesignDungeonStat.StatType type, int extend, int maxExtend, int baseValue, int growValue)
    {
        int value = baseValue + (extend * growValue);
        int maxValue = baseValue + (maxExtend * growValue);

        int star = TableManager.Instance.GetDungeonStatStar(type, value);
        int maxStar = TableManager.Instance.GetDungeonStatStar(type, maxValue);

        for (int n = 1; n <= MAX_STAR; n++)
        {
            Transform t = transform.Find("Star" + n);
            if (null == t)
                continue;

            UISprite spr = t.GetComponent<UISprite>();
            if (n <= star)
                spr.spriteName = "star-on";
            else if (n <= maxStar)
                spr.spriteName = "star-max";
            else
                spr.spriteName = "star-off";
        }

        Transform label = transform.Find("Value");
        if (null != label)
            label.GetComponent<UILabel>().text = string.Format("{0}/{1}", value, maxValue);
    }
}
