/*
 * Plain data; both point lists start empty rather than null, so they can be looped or added to at
 * once.
 */
using System.Collections.Generic;

//特殊籃框: 達到Score後以weight權重出現, 位置由X、Y點表抽取
public class SpecialItem
{
    public int ID;
    public int Score;
    public float weight;
    public List<PointText> Point_X_List = new List<PointText>();
    public List<PointText> Point_Y_List = new List<PointText>();
}
