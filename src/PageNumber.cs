/// <summary>
/// The game's pages; each name is also the name of its scene. The values are consecutive from
/// TitleVideo = 0: PMiniGame.OnClickNextBtn takes the next page as the current value plus one, and
/// the race bonus state keeps pages as ints ("4|0,5|0,6|0" is P002, P003 and P004).
/// </summary>
public enum PageNumber
{
    TitleVideo,
    MainPage,
    MainScene,
    P001,
    P002,
    P003,
    P004,
    P005,
    P006,
    P007,
    P008,
    P010,
    P012,
}
