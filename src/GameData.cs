/*
 * Holds game-wide static state with no instance needed: drag results written by GameTouch,
 * settings loaded and saved by ConfigLoad, score counters, and the config tables filled by
 * ConfigLoad.InitConfig. Any script can read or overwrite these fields directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    //触碰角度
    public static float TocuhAngle;
    //触碰方向
    public static Vector3 TouchVector;
    //触碰力度
    public static float TouchPower;

    //游戏语言
    public static int Language = 0;

    //游戏音乐
    public static int IsOpenMusic = 1;

    //游戏震动
    public static int IsOpenVibrate = 1;
    //当前连续成功进球数量
    public static int Perfect;
    //篮板被撞击次数
    public static int Bounce;
    //当前分数
    public static int Score;
    //当前最高分数
    public static int HighScore;

    //特殊事件奖励区间权重
    public static float SpecialRate;

    //常规进球加分系数
    public static float AddRate;

    //Perfect进球加分系数
    public static float Perfect_Add_Rate;


    //特殊事件配置表
    public static List<SpecialItem> SpecialItem_List = new List<SpecialItem>();
    //多语言配置表
    public static List<LanguageType> Language_List = new List<LanguageType>();

    //X坐标难度间距
    public static List<Spacing> Spacing_X_List = new List<Spacing>();
    //Y坐标难度间距
    public static List<Spacing> Spacing_Y_List = new List<Spacing>();

}
