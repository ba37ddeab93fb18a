namespace SyreVik;

/// <summary>
/// The emoji the picker offers, by group, each with the Czech and English words search matches.
/// </summary>
internal static class EmojiData
{
    public static readonly string[] Groups =
    [
        Loc.T("Smajlíci", "Smileys"),
        Loc.T("Lidé a gesta", "People and gestures"),
        Loc.T("Zvířata a příroda", "Animals and nature"),
        Loc.T("Jídlo a pití", "Food and drink"),
        Loc.T("Činnosti a věci", "Activities and objects"),
        Loc.T("Symboly", "Symbols"),
    ];

    public static readonly (string Text, int Group, string Names)[] Items =
    [
        ("😀", 0, "úsměv smích grinning smile"), ("😂", 0, "slzy smíchu joy laugh tears"),
        ("😊", 0, "úsměv červenání blush smile"), ("😍", 0, "zamilovaný srdce heart eyes love"),
        ("😘", 0, "pusa polibek kiss"), ("😉", 0, "mrknutí wink"), ("😎", 0, "brýle cool sunglasses"),
        ("🤔", 0, "přemýšlení thinking"), ("😢", 0, "pláč smutek cry sad"), ("😡", 0, "vztek zlost angry"),
        ("😮", 0, "překvapení wow surprised"), ("😴", 0, "spánek sleep"), ("🙃", 0, "vzhůru nohama upside down"),
        ("👍", 1, "palec nahoru like thumbs up"), ("👎", 1, "palec dolů dislike thumbs down"),
        ("👏", 1, "potlesk tleskání clap"), ("🙏", 1, "prosím díky please thanks pray"),
        ("👋", 1, "mávání ahoj wave hello"), ("💪", 1, "síla sval strong muscle"), ("🤝", 1, "podání ruky handshake"),
        ("👌", 1, "ok v pořádku ok hand"), ("✌️", 1, "vítězství mír victory peace"),
        ("🐶", 2, "pes dog"), ("🐱", 2, "kočka cat"), ("🦊", 2, "liška fox"), ("🐻", 2, "medvěd bear"),
        ("🌸", 2, "květ sakura blossom flower"), ("🌳", 2, "strom tree"), ("☀️", 2, "slunce sun"),
        ("🌧️", 2, "déšť rain"), ("❄️", 2, "sníh vločka snow"),
        ("🍕", 3, "pizza"), ("🍔", 3, "burger hamburger"), ("🍎", 3, "jablko apple"), ("🍰", 3, "dort cake"),
        ("☕", 3, "káva kafe coffee"), ("🍺", 3, "pivo beer"), ("🍷", 3, "víno wine"),
        ("⚽", 4, "fotbal míč football soccer"), ("🎉", 4, "oslava párty party celebration"),
        ("🎁", 4, "dárek gift present"), ("🎵", 4, "hudba nota music"), ("📷", 4, "fotoaparát camera"),
        ("💻", 4, "počítač notebook laptop computer"), ("🚗", 4, "auto car"), ("✈️", 4, "letadlo plane"),
        ("❤️", 5, "srdce láska heart love red"), ("💔", 5, "zlomené srdce broken heart"),
        ("🔥", 5, "oheň fire hot"), ("⭐", 5, "hvězda star"), ("✅", 5, "hotovo ano done check yes"),
        ("❌", 5, "ne křížek no cross"), ("❓", 5, "otázka question"), ("💯", 5, "sto hundred"),
    ];
}
