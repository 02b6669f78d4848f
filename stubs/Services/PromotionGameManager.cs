// Stand-in for the promoted-games service: no games are promoted.
using System.Collections.Generic;

public class PromotionGameManager
{
    public static readonly PromotionGameManager instance = new PromotionGameManager();

    public List<string> HighlyPromotionGameInfoList = new List<string>();
}
