//籃框間距: 達到Score後改用的weight值
public class Spacing
{
    public int Score;
    public float weight;
}
