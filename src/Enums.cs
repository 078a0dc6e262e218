/// <summary>
/// Game-wide enums for app build type, game status, language codes, reward kinds and a movement
/// Status. Every one starts at 0, so a default field holds its first member.
/// </summary>
public enum AppType
{
    GooglePlay_iOsFree = 0,
    Amazon_iOsFull = 1,
}

public enum GameStatus
{
    Pause = 0,
    Game = 1,
    Menu = 2,
    Tutorial = 3,
}

public enum Languages
{
    EN = 0,
    RU = 1,
    AL = 2,
    AR = 3,
    CN = 4,
    DE = 5,
    DK = 6,
    ES = 7,
    FL = 8,
    FR = 9,
    ID = 10,
    IL = 11,
    IN = 12,
    IT = 13,
    JP = 14,
    KR = 15,
    MY = 16,
    NL = 17,
    PH = 18,
    PL = 19,
    PT = 20,
    RO = 21,
    SE = 22,
    TH = 23,
    TR = 24,
    UA = 25,
    VN = 26,
}

public enum RewardType
{
    Money = 0,
    XP = 1,
    Durability = 2,
}

public enum Status
{
    walk = 0,
    stay = 1,
    run = 2,
    sit = 3,
    other = 4,
    walkInTrain = 5,
}
