/*
 * Provides random survivor and crate names from two fixed lists, built once in a single shared
 * instance. The static field creates that instance when the type is first used, and the
 * constructor fills both arrays, so the name properties need no setup call. Each read of a name
 * property draws a fresh random index, so repeated reads can return different or equal names.
 */
using UnityEngine;

public class NameMaker {

    //singleton direct reference
    public static NameMaker Instance => _instance;
    /// <summary>
    /// The static initializer runs before Instance is first read, and nothing else assigns this
    /// field, so Instance never returns null.
    /// </summary>
    static NameMaker _instance = new NameMaker();
    /// <summary>
    /// The protected constructor keeps outside code from creating instances, though derived classes
    /// still can.
    /// </summary>
    protected NameMaker() {
        //protected arrgh
        Initialize();
    }

	public string[] survivorNames;
	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so the index covers 0 to Length-1. The
	/// arrays are public, so replacing them at runtime changes what this property draws from.
	/// </summary>
	public string SurvivorName => survivorNames[UnityEngine.Random.Range(0, survivorNames.Length)];

	public string[] crateNames;
	/// <summary>
	/// Each crate's Awake reads this, so several crates can end up with the same name, since
	/// uniqueness is not enforced.
	/// </summary>
	public string CrateName => crateNames[UnityEngine.Random.Range(0, crateNames.Length)];

	/// <summary>
	/// Runs once, from the constructor. Selection is uniform over entries rather than distinct
	/// names, so a name listed twice is twice as likely to be drawn.
	/// </summary>
	void Initialize() {
        survivorNames = new string[]
        {
            "ABBA", "AVRAHAM", "ADAM", "AKIVA", "ALEXANDER", "ALON", "ALTER", "AMOS", "AMRAM", "ARIEL", "ARYEH", "ASHER", "AVI", "AVIGDOR", "AVNER", "AZRIEL", "BARAK", "BARUCH", "BETZALEL", "BENYAMIN", "BEN", "BEREL", "BOAZ", "CALEV", "CARMI", "CHAGAI", "CHAIM", "CHANAN", "CHANANYA", "CHANANEL", "CHANOCH", "CHIZKIYAHU", "DAN", "DANIEL", "DAVID", "DORON", "DOV", "EPHRAIM", "EHUD", "EITAN", "ELCHANAN", "ELDAD", "ELAZAR", "ELIEZER", "ELI", "ELIMELECH", "ELISHA", "ELIYAHU", "ELYAKIM", "EMANUEL", "EZRA", "FISHEL", "FIVEL", "GAD", "GAMLIEL", "GAVRIEL", "GEDALIAH", "GERSHOM", "GERSHON", "GIDON", "GIL", "HIRSH", "HILLEL", "ILAN", "ISSUR", "ITAMAR", "KALMAN", "KALONYMOS", "LEIB", "LEVI", "LIOR", "MALKIEL", "MANOACH", "MATITIYAHU", "MEDAD", "MEIR", "MENACHEM", "MENASHE", "MENDEL", "MESHULAM", "MICHA", "MICHAEL", "MORDECHAI", "MOSHE", "NACHSHON", "NACHMAN", "NACHUM", "NAFTALI", "NATAN", "NECHEMIA", "NETANEL", "NISSAN", "NISSIM", "NOAM", "NOACH", "OREN", "OVADIA", "PALTIEL", "PERETZ", "PESACH", "PESACHYA", "PINCHAS", "RACHAMIM", "RAFAEL", "REUVEN", "SELIG", "SETH", "SHABTAI", "SHALOM", "SHAUL", "SHAY", "SHIMSHON", "SHIMON", "SHLOMO", "SHMUEL", "SHMARIYAHU", "SHNEUR", "SHRAGA", "SIMCHA", "TAMIR", "TANCHUM", "TUVIA", "TZION", "TZVI", "TZADOK", "TZEMACH", "TZEPHANIA", "TZURIEL", "URI", "URIEL", "UZIEL", "VELVEL", "YAIR", "YAAKOV", "YECHEZKEL", "YECHIEL", "YEDIDYA", "YEHOSHUA", "YEHUDA", "YESHAYAHU", "YIGAL", "YERACHMIEL", "YIRMIYAHU", "YITZHAK", "YISRAEL", "YISSACHAR", "YOCHANAN", "YOEL", "YOM", "YOSEF", "YONA", "YONATAN", "YORAM", "YUVAL", "ZALMAN", "ZECHARIAH", "ZE'EV", "ZERACH", "ZEVULUN", "ADINA", "AHUVA", "ALIZA", "ANAT", "ARIELLA", "ATARA", "AVIGAIL", "AVISHAG", "AVISHAG", "AVITAL", "AVIVA", "AYALA", "AYELET", "BAT", "BATYA", "BAT", "BAYLA", "BINA", "BRACHA", "BRURIAH", "CARMEL", "CARMEL", "CHANA", "CHAVA", "CHAGIT", "CHAVIVA", "CHAYA", "DAFNA", "DALIA", "DALIT", "DANIELLA", "DEVORAH", "DINAH", "EFRAT", "ELIANA", "ELISHEVA", "EMUNAH", "ESTHER", "FAIGE", "FREIDA", "FRUMA", "GAVRIELLA", "GEULA", "GILA", "GOLDA", "HADASSAH", "HADAR", "HINDA", "HODAYA", "IDIT", "ILANA", "IRIT", "KEILA", "KEREN", "KINNERET", "LEAH", "LEEBA", "LEVANA", "LEVONA", "LILA", "LIORA", "MACHLA", "MALKA", "MAYA", "MAYAN", "MAZAL", "MEIRA", "MEIRAV", "MENUCHA", "MICHAL", "MILKA", "MIRIAM", "MORIAH", "NAAMA", "NAOMI", "NETANYA", "NAVA", "NECHAMA", "NOA", "NURIT", "ORA", "ORLI", "ORNA", "OSNAT", "PENINA", "RACHEL", "RAIZEL", "RINA", "RIVKA", "RUTH", "SARAH", "SARAI", "SERACH", "SHARON", "SHAYNA", "SHIFRA", "SHIRA", "SHOSHANA", "SHLOMIT", "SHULAMIT", "SIGAL", "SIMCHA", "TAL", "TALIA", "TAMAR", "TECHIYA", "TEHILLA", "TIKVA", "TIRTZAH", "TOVA", "TZIPPORAH", "TZIONA", "TZIVIA", "TZOFIYA", "TZVIYA", "URIELLA", "VERED", "YAEL", "YAFFA", "YAKOVA", "YARDENA", "YEHUDIT", "YISKAH", "YOCHEVED", "ZAHAVA", "ZISSEL"
        };

        // BasicCollectible reads crate names on wake, and destinations draw from the survivor
        // list.
        crateNames = new string[]
        {
            "WATER", "TIN CANS", "CAN OPENER", "DISH SOAP", "TRASH BAGS", "FIRST AID KIT", "FIRST AID BOOK", "MEDICINE", "FLASHLIGHT", "RADIO", "BATTERIES", "MATCHES", "FIRE EXTINGUISHER", "WHISTLE", "FLARES", "SLEEPING BAG", "RAIN GEAR", "TOOLS KIT", "HAMMER", "PLASTIC TARP", "ROPE", "SCISSORS", "BACKPACK", "DUFFEL BAG", "LETTERS", "RADIO TRANSMISSION", "HOOPOE PUPPET", "MORGAN'S GLASSES", "WALKING CANE"
        };

	}
}
