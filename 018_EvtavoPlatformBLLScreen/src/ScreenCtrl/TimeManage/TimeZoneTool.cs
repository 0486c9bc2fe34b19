/*
 * Builds the list of time zones a screen device can offer, and picks which of two lists applies to
 * a given platform. GetDeviceTimeZoneType looks a platform string up in two static lists and
 * returns a DeviceTimeZoneType. GetTimeZoneList takes that value and returns a newly built list of
 * CustomeTimeZone records. Each record pairs a zone ID with GMT and UTC offset labels, an optional
 * daylight-saving flag and localized display names. The Android5 list and the Android11 list are
 * separate hand-written blocks that share most entries but differ in a few IDs, additions and
 * positions. Nothing is cached, so every call allocates fresh records that belong to the caller.
 */
using Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.TimeManage
{
    /// <summary>
    /// Stateless static helper. Its only shared state is the two platform lookup lists below, which
    /// GetDeviceTimeZoneType reads and no shown code modifies.
    /// </summary>
    public class TimeZoneTool
    {
        /// <summary>
        /// Selects which list GetTimeZoneList returns. GetDeviceTimeZoneType produces this value
        /// from a platform string, so callers normally run that method first and pass its result
        /// on.
        /// </summary>
        public enum DeviceTimeZoneType
        {
            /// <summary>
            /// The only value that takes the first branch of GetTimeZoneList, which builds the
            /// 85-entry list.
            /// </summary>
            Android5,
            /// <summary>
            /// Returned for platforms in android11List and for every platform that neither list
            /// contains. GetTimeZoneList treats this value, and any other value that is not
            /// Android5, as a request for the 90-entry list.
            /// </summary>
            Android11
        }
        /// <summary>
        /// Platforms that map to Android5. List.Contains compares strings exactly and
        /// case-sensitively, so each entry must match the caller's spelling character for
        /// character. The last two entries are upper case while the first two are lower case, so a
        /// caller passing the opposite case of a listed string gets the Android11 fallback instead.
        /// </summary>
        static List<string> android51List = new List<string> { "rk3368" , "rk312x" , "RK3288" , "RK3399"};
        /// <summary>
        /// Platforms that map to Android11. This list is tested before android51List, so a string
        /// placed in both lists would map to Android11. Both lists are static and mutable and are
        /// shared by every caller in the process.
        /// </summary>
        static List<string> android11List = new List<string> { "rk3328", "rk356x" };


        /// <summary>
        /// Builds and returns a new list on every call, so a caller may sort, filter or edit its
        /// copy without affecting later calls; the cost is 85 or 90 allocations per call. Omitting
        /// the argument gives the Android11 list, which matches the fallback of
        /// GetDeviceTimeZoneType. Offset and UTCOffset are display strings in sign, two-digit hour,
        /// colon, minute form such as GMT+05:45, not numbers, so any ordering or arithmetic on them
        /// must parse the text first.
        /// </summary>
        public static List<CustomeTimeZone> GetTimeZoneList(DeviceTimeZoneType timeZoneType = DeviceTimeZoneType.Android11)
        {
            // Only the exact Android5 value takes this branch. Android11 and any out-of-range cast
            // of the enum, such as (DeviceTimeZoneType)7, fall through to the else branch and get
            // the Android11 list.
            if (timeZoneType == DeviceTimeZoneType.Android5)
            {
                #region TimeZoneList
                // Entries are appended in display order and the list is never sorted afterwards,
                // so the position of each Add is the position the caller sees, and indexes into
                // the returned list follow this sequence.
                List<CustomeTimeZone> timeZoneList = new List<CustomeTimeZone>();
                #region GMT-11:00
                // First entry and the westernmost offset in both lists. SupportDaylightTime is not
                // assigned, so the flag keeps the model's default; only entries that set it
                // explicitly to true are marked as observing daylight time.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Midway",
                    ChineseName = "中途岛",
                    Offset = "GMT-11:00",
                    UTCOffset = "UTC-11:00",
                    JPName = "ミッドウェー島",
                    ESName = "Midway",
                    FRName = "Midway",
                    KRName = "미드웨이"
                });
                #endregion
                #region GMT-10:00
                // Only GMT-10:00 entry; the daylight flag again stays at its default. In this
                // branch Offset and UTCOffset differ only in the GMT or UTC prefix, and the same
                // holds for every entry in this branch, from Midway to Auckland.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Honolulu",
                    ChineseName = "檀香山",
                    Offset = "GMT-10:00",
                    UTCOffset = "UTC-10:00",
                    JPName = "ホノルル",
                    ESName = "Honolulu",
                    FRName = "Honolulu",
                    KRName = "호놀룰루"
                });
                #endregion
                #region GMT-09:00
                // First entry that sets the daylight flag. The flag belongs to each entry rather
                // than to an offset, so two zones with the same Offset string can disagree on it,
                // as the GMT-07:00 group below shows.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Anchorage",
                    SupportDaylightTime = true,
                    ChineseName = "安克雷奇",
                    Offset = "GMT-09:00",
                    UTCOffset = "UTC-09:00",
                    JPName = "アンカレッジ",
                    ESName = "Anclaje",
                    FRName = "Mouillage",
                    KRName = "앵커리지"
                });
                #endregion
                #region GMT-08:00
                // Opens the GMT-08:00 group, and both of its entries set the daylight flag. Offset
                // is a constant label that does not change with the season, so showing a zone's
                // current offset means combining this label with the flag somewhere else.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Los_Angeles",
                    SupportDaylightTime = true,
                    ChineseName = "洛杉矶/美国太平洋",
                    Offset = "GMT-08:00",
                    UTCOffset = "UTC-08:00",
                    JPName = "ロサンゼルス/アメリカ太平洋",
                    ESName = "Los Angeles / Pacífico de los EE.UU.",
                    FRName = "Los Angeles / US Pacific",
                    KRName = "로스 앤젤레스 / 태평양 표준시"
                });
                // Shares GMT-08:00 with Los_Angeles. Entries with the same Offset keep their
                // insertion order, so Los_Angeles is always shown first.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Tijuana",
                    SupportDaylightTime = true,
                    ChineseName = "提华纳/美国太平洋",
                    Offset = "GMT-08:00",
                    UTCOffset = "UTC-08:00",
                    JPName = "ティフアナ/アメリカ太平洋",
                    ESName = "Tijuana / Pacífico de los EE.UU.",
                    FRName = "Tijuana / US Pacific",
                    KRName = "티후아나 / 태평양 표준시"
                });
                #endregion
                #region GMT -7:00
                // Phoenix leaves the daylight flag unset, while Chihuahua and Denver at the same
                // GMT-07:00 set it. Offset alone therefore cannot tell a caller whether a zone
                // shifts for daylight time.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Phoenix",
                    ChineseName = "凤凰城美国山区",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "フェニックスアメリカ山岳部",
                    ESName = "Phoenix Américan Mountains",
                    FRName = "Phoenix Américan Mountains",
                    KRName = "피닉스 / MST"
                });
                // Second of the three GMT-07:00 entries; the daylight flag is set. Its display
                // names are a bare city name with no region suffix.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Chihuahua",
                    SupportDaylightTime = true,
                    ChineseName = "奇瓦瓦",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "チワワ",
                    ESName = "Chihuahua",
                    FRName = "Chihuahua",
                    KRName = "치와와"
                });
                // Last GMT-07:00 entry, with the daylight flag set. Its names pair a city with a
                // region, separated by a slash with spaces around it, a style many entries in both
                // lists share.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Denver",
                    SupportDaylightTime = true,
                    ChineseName = "丹佛/美国山区",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "デンバー/アメリカ山岳部",
                    ESName = "Denver / montañas Américanas",
                    FRName = "Denver / montagnes américaines",
                    KRName = "덴버 / 미국"
                });
                #endregion
                #region GMT-06:00
                // Opens the GMT-06:00 group of four. Costa_Rica and Regina leave the daylight flag
                // unset, while Mexico_City and Chicago set it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Costa_Rica",
                    ChineseName = "哥斯达黎加/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "コスタリカ/アメリカ中部",
                    ESName = "Costa Rica / America Central",
                    FRName = "Costa Rica / Amérique centrale",
                    KRName = "코스타리카 / 미국"
                });
                // Second GMT-06:00 entry, with the daylight flag set. Its French name is shorter
                // than the Spanish one, so the localized fields need not correspond word for word
                // across languages.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Mexico_City",
                    SupportDaylightTime = true,
                    ChineseName = "墨西哥城/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "メキシコシティ/アメリカ中部",
                    ESName = "Ciudad de México / America Central",
                    FRName = "Mexico / Amérique centrale",
                    KRName = "멕시코 시티 / 중부 표준시"
                });
                // Regina leaves the daylight flag unset, unlike its Mexico_City and Chicago
                // neighbours at the same offset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Regina",
                    ChineseName = "里贾纳/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "レジャイナ/アメリカ中部",
                    ESName = "Regina / America Central",
                    FRName = "Regina / Amérique centrale",
                    KRName = "레지나 / 중부 표준시"
                });
                // Closes the GMT-06:00 group; the daylight flag is set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Chicago",
                    SupportDaylightTime = true,
                    ChineseName = "芝加哥/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "シカゴ/アメリカ中部",
                    ESName = "Chicago / America Central",
                    FRName = "Chicago / Amérique centrale",
                    KRName = "시카고 / 중부 표준시"
                });
                #endregion
                #region GMT-05:00
                // Bogota at GMT-05:00 with no daylight flag. In this branch the next entry,
                // Caracas, sits between Bogota and New_York even though its offset differs.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Bogota",
                    ChineseName = "波哥大/哥伦比亚",
                    Offset = "GMT-05:00",
                    UTCOffset = "UTC-05:00",
                    JPName = "ボゴタ/コロンビア",
                    ESName = "Bogota / colombia",
                    FRName = "Bogota / Colombie",
                    KRName = "보고타 / 콜롬비아"
                });
                // Offset is GMT-04:30 although this entry sits between two GMT-05:00 entries, so
                // in this branch list position does not track the offset value. The Android11
                // branch places Caracas after New_York instead.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Caracas",
                    ChineseName = "加拉加斯/委内瑞拉",
                    Offset = "GMT-04:30",
                    UTCOffset = "UTC-04:30",
                    JPName = "カラカス/ベネズエラ",
                    ESName = "Caracas / Venezuela",
                    FRName = "Caracas / Venezuela",
                    KRName = "카라카스 / 베네수엘라"
                });
                // New_York, with the daylight flag set. In the Android11 branch it comes directly
                // after Bogota.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/New_York",
                    SupportDaylightTime = true,
                    ChineseName = "纽约/美国东部",
                    Offset = "GMT-05:00",
                    UTCOffset = "UTC-05:00",
                    JPName = "ニューヨーク/アメリカ東部",
                    ESName = "Nueva York / Este de los Estados Unidos",
                    FRName = "New York / Est des États-Unis",
                    KRName = "뉴욕 / 미국"

                });
                #endregion
                #region GMT-04:00
                // Barbados and Manaus form the GMT-04:00 pair, and neither sets the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Barbados",
                    ChineseName = "巴巴多斯/大西洋",
                    Offset = "GMT-04:00",
                    UTCOffset = "UTC-04:00",
                    JPName = "バルバドス/大西洋",
                    ESName = "Barbados / Atlantic",
                    FRName = "Barbade / Atlantique",
                    KRName = "바베이도스 / 대서양"

                });
                // Manaus, the second GMT-04:00 entry. Its values are the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Manaus",
                    ChineseName = "马瑙斯/亚马逊",
                    Offset = "GMT-04:00",
                    UTCOffset = "UTC-04:00",
                    JPName = "マナウス/アマゾン",
                    ESName = "Manaus / Amazon",
                    FRName = "Manaus / Amazon",
                    KRName = "마나우스 / 아마존"

                });

                #endregion
                #region GMT-03:00
                // Opens the GMT-03:00 group, which has six entries in this branch and seven in
                // Android11, where Recife is added after Santiago.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Halifax",
                    ChineseName = "美洲/哈利法克斯",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "アメリカ州/ハリファックス",
                    ESName = "América/Halifax",
                    FRName = "Amérique/Halifax",
                    KRName = "미주/핼리팩스"

                });
                // GMT-03:00 entry with no daylight flag. Its ID is the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Santiago",
                    ChineseName = "圣地亚哥",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "サンディエゴ",
                    ESName = "Santiago",
                    FRName = "Santiago",
                    KRName = "산티아고"
                });
                // Sao_Paulo sets the daylight flag. It is one of the three GMT-03:00 entries that
                // do, with Godthab and Montevideo.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Sao_Paulo",
                    SupportDaylightTime = true,
                    ChineseName = "圣保罗",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "サンパウロ",
                    ESName = "Sao paulo",
                    FRName = "Sao paulo",
                    KRName = "세인트 폴"
                });
                // Uses the ID America/Buenos_Aires. The Android11 branch uses
                // America/Argentina/Buenos_Aires with longer display names, so an exact ID lookup
                // of one list's value in the other list finds nothing.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Buenos_Aires",
                    ChineseName = "布宜诺斯艾利斯",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "ブエノスアイレス",
                    ESName = "Buenos aires",
                    FRName = "Buenos Aires",
                    KRName = "부에노스 아이레스"
                });
                // Godthab, with the daylight flag set. Its ID is the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Godthab",
                    SupportDaylightTime = true,
                    ChineseName = "戈特霍布",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "ヌーク",
                    ESName = "Godthab",
                    FRName = "Godthab",
                    KRName = "고트 호브"
                });
                // Last GMT-03:00 entry; the daylight flag is set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Montevideo",
                    SupportDaylightTime = true,
                    ChineseName = "蒙得维的亚/乌拉圭",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "モンテビデオ/ウルグアイ",
                    ESName = "Montevideo / Uruguay",
                    FRName = "Montevideo / Uruguay",
                    KRName = "몬테비데오 / 우루과이"
                });
                #endregion 
                #region GMT-03:30
                // A GMT-03:30 entry placed after the GMT-03:00 group, so the offsets do not
                // strictly ascend at this point. A caller that needs numeric order must parse the
                // offsets and sort.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/St_Johns",
                    SupportDaylightTime = true,
                    ChineseName = "圣约翰/纽芬兰",
                    Offset = "GMT-03:30",
                    UTCOffset = "UTC-03:30",
                    JPName = "セントジョン/ニューファンドランド",
                    ESName = "San Juan / Terranova",
                    FRName = "St. John / Terre Neuve",
                    KRName = "세인트 존스 / 뉴 펀들 랜드"
                });
                #endregion
                #region GMT-02:00
                // The only GMT-02:00 entry; the daylight flag is left unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/South_Georgia",
                    ChineseName = "南乔治亚",
                    Offset = "GMT-02:00",
                    UTCOffset = "UTC-02:00",
                    JPName = "サウスジョージア",
                    ESName = "Georgia del sur",
                    FRName = "Géorgie du Sud",
                    KRName = "사우스 조지아"
                });
                #endregion
                #region  GMT-01:00
                // Azores sets the daylight flag, while Cape_Verde at the same GMT-01:00 does not.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/Azores",
                    SupportDaylightTime = true,
                    ChineseName = "亚述尔群岛",
                    Offset = "GMT-01:00",
                    UTCOffset = "UTC-01:00",
                    JPName = "アゾレス諸島",
                    ESName = "Azores",
                    FRName = "Azores",
                    KRName = "아 조레스 제도"
                });
                // Cape_Verde at GMT-01:00, with the daylight flag left unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/Cape_Verde",
                    ChineseName = "佛得角",
                    Offset = "GMT-01:00",
                    UTCOffset = "UTC-01:00",
                    JPName = "カーボベルデ",
                    ESName = "Cape Verde",
                    FRName = "Cape Verde",
                    KRName = "카보 베르데"
                });
                #endregion
                #region GMT+00:00
                // In this branch the GMT+00:00 group is Casablanca then London, with no Etc/UTC
                // entry. Android11 adds Etc/UTC at the front and swaps the other two.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Casablanca",
                    SupportDaylightTime = true,
                    ChineseName = "卡萨布兰卡",
                    Offset = "GMT+00:00",
                    UTCOffset = "UTC+00:00",
                    JPName = "カサブランカ",
                    ESName = "Casablanca",
                    FRName = "Casablanca",
                    KRName = "카사 블랑카"
                });
                // London at GMT+00:00, with the daylight flag set, the same as Casablanca before
                // it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/London",
                    SupportDaylightTime = true,
                    ChineseName = "伦敦/格林尼治",
                    Offset = "GMT+00:00",
                    UTCOffset = "UTC+00:00",
                    JPName = "ロンドン/グリニッジ",
                    ESName = "Londres / Greenwich",
                    FRName = "Londres / Greenwich",
                    KRName = "런던 / 그리니치"
                });
                #endregion
                #region GMT+01:00
                // Opens the GMT+01:00 group of six. Android11 inserts Madrid after Brussels, which
                // makes seven.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Amsterdam",
                    SupportDaylightTime = true,
                    ChineseName = "阿姆斯特丹/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "アムステルダム/中央ヨーロッパ",
                    ESName = "Amsterdam / Europa Central",
                    FRName = "Amsterdam / Europe centrale",
                    KRName = "암스테르담 / 중부 유럽"
                });
                // Belgrade, with the daylight flag set. All of the first five GMT+01:00 entries
                // set it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Belgrade",
                    SupportDaylightTime = true,
                    ChineseName = "贝尔格莱德/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ベオグラード/中央ヨーロッパ",
                    ESName = "Belgrado / Europa Central",
                    FRName = "Belgrade / Europe centrale",
                    KRName = "베오그라드 / 중부 유럽"
                });
                // Brussels, with the daylight flag set. In the Android11 branch this is the entry
                // Madrid follows.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Brussels",
                    SupportDaylightTime = true,
                    ChineseName = "布鲁塞尔/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ブリュッセル/中央ヨーロッパ",
                    ESName = "Bruselas / Europa Central",
                    FRName = "Bruxelles / Europe centrale",
                    KRName = "브뤼셀 / 중부 유럽"
                });

                // Sarajevo, with the daylight flag set. Its values match the Android11 copy.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Sarajevo",
                    SupportDaylightTime = true,
                    ChineseName = "萨拉热窝/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "サラエヴォ/中央ヨーロッパ",
                    ESName = "Sarajevo / Europa Central",
                    FRName = "Sarajevo / Europe centrale",
                    KRName = "사라예보 / 중부 유럽"
                });
                // Windhoek sets the daylight flag, while Brazzaville, the last GMT+01:00 entry,
                // does not.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Windhoek",
                    SupportDaylightTime = true,
                    ChineseName = "温得和克",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ウィントフック",
                    ESName = "Windhoek",
                    FRName = "Windhoek",
                    KRName = "빈트 후크"
                });
                // Brazzaville closes GMT+01:00. The #region labels around these entries have no
                // effect at run time; the Offset string is the only grouping data a caller
                // receives.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Brazzaville",
                    ChineseName = "布拉扎维/西部非洲",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ブラザヴィル/西アフリカ",
                    ESName = "Brazzaville / África Occidental",
                    FRName = "Brazzaville / Afrique de l'Ouest",
                    KRName = "브라자빌 / 서 아프리카"
                });
                #endregion
                #region GMT+02:00
                // Opens the GMT+02:00 group of seven. The first six set the daylight flag, and
                // Harare, the last, leaves it unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Amman",
                    SupportDaylightTime = true,
                    ChineseName = "安曼/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "アンマン/東ヨーロッパ",
                    ESName = "Amman / Europa del Este",
                    FRName = "Amman / Europe de l'Est",
                    KRName = "암만 / 동유럽"
                });
                // Athens, the second GMT+02:00 entry, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Athens",
                    SupportDaylightTime = true,
                    ChineseName = "雅典/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "アテネ/東ヨーロッパ",
                    ESName = "Atenas / Europa del Este",
                    FRName = "Athènes / Europe de l'Est",
                    KRName = "아테네 / 동유럽"
                });
                // Beirut, with the daylight flag set. Its values are the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Beirut",
                    SupportDaylightTime = true,
                    ChineseName = "贝鲁特/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ベイルート/東ヨーロッパ",
                    ESName = "Beirut / Europa del Este",
                    FRName = "Beyrouth / Europe de l'Est",
                    KRName = "베이루트 / 동유럽"
                });
                // Cairo, with the daylight flag set. The Spanish and French names carry the
                // article that the English-style ID lacks.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Cairo",
                    SupportDaylightTime = true,
                    ChineseName = "开罗/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "カイロ/東ヨーロッパ",
                    ESName = "El Cairo / Europa del Este",
                    FRName = "Le Caire / Europe de l'Est",
                    KRName = "카이로 / 동유럽"
                });
                // Helsinki, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Helsinki",
                    SupportDaylightTime = true,
                    ChineseName = "赫尔辛基/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ヘルシンキ/東ヨーロッパ",
                    ESName = "Helsinki / Europa del Este",
                    FRName = "Helsinki / Europe de l'Est",
                    KRName = "헬싱키 / 동유럽"
                });
                // Jerusalem, with the daylight flag set. It is the last GMT+02:00 entry that sets
                // the flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Jerusalem",
                    SupportDaylightTime = true,
                    ChineseName = "耶路撒冷/以色列",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "エルサレム/イスラエル",
                    ESName = "Jerusalem / Israel",
                    FRName = "Jérusalem / Israël",
                    KRName = "예루살렘 / 이스라엘"
                });
                // Harare, the only GMT+02:00 entry whose daylight flag stays at its default.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Harare",
                    ChineseName = "哈拉雷/中部非洲",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ハラレ/中部アフリカ",
                    ESName = "Harare / Africa Central",
                    FRName = "Harare / Afrique centrale",
                    KRName = "하라레 / 중앙 아프리카"
                });
                #endregion
                #region GMT+03:00
                // Opens the GMT+03:00 block: five entries with no daylight flag, followed by
                // Tehran at GMT+03:30. Android11 adds Istanbul, with the flag set, at the front of
                // this group.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Minsk",
                    ChineseName = "明斯克",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "ミンスク",
                    ESName = "Minsk",
                    FRName = "Minsk",
                    KRName = "민스크"
                });
                // Baghdad at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Baghdad",
                    ChineseName = "巴格达",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "バグダード",
                    ESName = "Bagdad",
                    FRName = "Bagdad",
                    KRName = "바그다드"
                });
                // Moscow at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Moscow",
                    ChineseName = "莫斯科",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "モスクワ",
                    ESName = "Moscú",
                    FRName = "Moscou",
                    KRName = "모스크바"
                });
                // Kuwait at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kuwait",
                    ChineseName = "科威特",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "クウェート",
                    ESName = "Kuwait",
                    FRName = "Koweït",
                    KRName = "쿠웨이트"
                });
                // Nairobi, the last whole-hour GMT+03:00 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Nairobi",
                    ChineseName = "内罗毕/东部非洲",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "ナイロビ/東アフリカ",
                    ESName = "Nairobi / Africa del Este",
                    FRName = "Nairobi / Afrique de l'Est",
                    KRName = "나이로비 / 동 아프리카"
                });
                // Tehran is a half-hour offset, GMT+03:30, and sets the daylight flag. It sits in
                // the GMT+03:00 region, so offsets that are not whole hours follow the nearest
                // whole-hour group.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tehran",
                    SupportDaylightTime = true,
                    ChineseName = "德黑兰/伊朗",
                    Offset = "GMT+03:30",
                    UTCOffset = "UTC+03:30",
                    JPName = "テヘラン/イラン",
                    ESName = "Teherán / Irán",
                    FRName = "Téhéran / Iran",
                    KRName = "테헤란 /이란"
                });
                #endregion
                #region GMT+04:00
                // Opens the GMT+04:00 group of four. Baku is the only one of the four that sets
                // the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Baku",
                    SupportDaylightTime = true,
                    ChineseName = "巴库",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "バクー",
                    ESName = "Bakú",
                    FRName = "Bakou",
                    KRName = "바쿠"
                });
                // Tbilisi at GMT+04:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tbilisi",
                    ChineseName = "第比利斯",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "トビリシ",
                    ESName = "Tbilisi",
                    FRName = "Tbilissi",
                    KRName = "트빌리시"
                });
                // Yerevan at GMT+04:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yerevan",
                    ChineseName = "埃里温",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "エレバン",
                    ESName = "Yerevan",
                    FRName = "Erevan",
                    KRName = "예 레반"
                });
                // Dubai closes GMT+04:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Dubai",
                    ChineseName = "迪拜",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "ドバイ",
                    ESName = "Dubai",
                    FRName = "Dubai",
                    KRName = "두바이"

                });
                #endregion
                #region GMT+04:30
                // Kabul is the only GMT+04:30 entry. The minutes field of the offset label can be
                // 00, 30 or 45, so parsing must read the minutes as well as the hours.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kabul",
                    ChineseName = "喀布尔/阿富汗",
                    Offset = "GMT+04:30",
                    UTCOffset = "UTC+04:30",
                    JPName = "カーブル/アフガニスタン",
                    ESName = "Kabul / Afganistán",
                    FRName = "Kaboul / Afghanistan",
                    KRName = "카불 / 아프가니스탄"
                });
                #endregion
                #region GMT+05:00
                // Opens the GMT+05:00 group of three, none of which sets the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Karachi",
                    ChineseName = "卡拉奇",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "カラチ",
                    ESName = "Karachi",
                    FRName = "Karachi",
                    KRName = "카라치"
                });
                // Asia/Oral at GMT+05:00; its values are the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Oral",
                    ChineseName = "乌拉尔",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "ウラル",
                    ESName = "Ural",
                    FRName = "Ural",
                    KRName = "경구"
                });
                // Yekaterinburg closes GMT+05:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yekaterinburg",
                    ChineseName = "叶卡捷林堡",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "エカテリンブルク",
                    ESName = "Ekaterimburgo",
                    FRName = "Iekaterinbourg",
                    KRName = "예 카테 린 부르크"
                });
                #endregion
                #region GMT+05:30
                // Uses the ID Asia/Calcutta. Android11 uses Asia/Kolkata with names in the
                // region/city style, so the two lists disagree on this zone's ID and its names.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Calcutta",
                    ChineseName = "加尔各答",
                    Offset = "GMT+05:30",
                    UTCOffset = "UTC+05:30",
                    JPName = "コルカタ",
                    ESName = "Calcuta",
                    FRName = "Kolkata",
                    KRName = "캘커타"
                });
                // Colombo, the second GMT+05:30 entry; the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Colombo",
                    ChineseName = "科伦坡",
                    Offset = "GMT+05:30",
                    UTCOffset = "UTC+05:30",
                    JPName = "コロンボ",
                    ESName = "Colombo",
                    FRName = "Colombo",
                    KRName = "콜롬보"
                });
                #endregion
                #region GMT+05:45
                // Uses Asia/Katmandu, while Android11 uses Asia/Kathmandu. GMT+05:45 is the only
                // quarter-hour offset in either list; for example, a parser that reads only the
                // hours would treat it as +05:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Katmandu",
                    ChineseName = "加德满都/尼泊尔",
                    Offset = "GMT+05:45",
                    UTCOffset = "UTC+05:45",
                    JPName = "カトマンズ/ネパール",
                    ESName = "Katmandú / Nepal",
                    FRName = "Katmandou / Népal",
                    KRName = "카트만두 / 네팔"
                });
                #endregion
                #region GMT+06:00
                // Almaty is the only GMT+06:00 entry in both lists.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Almaty",
                    ChineseName = "阿拉木图",
                    Offset = "GMT+06:00",
                    UTCOffset = "UTC+06:00",
                    JPName = "アルマトイ",
                    ESName = "Almaty",
                    FRName = "Almaty",
                    KRName = "알마티"
                });
                #endregion
                #region GMT+06:30
                // Uses Asia/Rangoon, while Android11 uses Asia/Yangon. It is the only GMT+06:30
                // entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Rangoon",
                    ChineseName = "仰光/缅甸",
                    Offset = "GMT+06:30",
                    UTCOffset = "UTC+06:30",
                    JPName = "ヤンゴン/ミャンマー",
                    ESName = "Yangon / Myanmar",
                    FRName = "Yangon / Myanmar",
                    KRName = "양곤 / 미얀마"
                });
                #endregion
                #region GMT+07:00
                // Opens the GMT+07:00 group of three, none of which sets the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Krasnoyarsk",
                    ChineseName = "克拉斯诺亚尔斯克",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "クラスノヤルスク",
                    ESName = "Krasnoyarsk",
                    FRName = "Krasnoyarsk",
                    KRName = "크라스 노야 르 스크"
                });
                // Bangkok at GMT+07:00, the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Bangkok",
                    ChineseName = "曼谷",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "バンコク",
                    ESName = "Bangkok",
                    FRName = "Bangkok",
                    KRName = "방콕"
                });
                // Jakarta's display names use the region/city form, like the ID, rather than the
                // city / country form most neighbours use.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Jakarta",
                    ChineseName = "亚洲/雅加达",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "アジア/ジャカルタ",
                    ESName = "Asia/Jakarta",
                    FRName = "Asie/Jakarta",
                    KRName = "아시아/쟈카르타"
                });
                #endregion
                #region GMT+08:00
                // Opens the GMT+08:00 group of six, the largest group without any daylight flag.
                // The Chinese and Japanese names here are identical strings.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Shanghai",
                    ChineseName = "北京/中国",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "北京/中国",
                    ESName = "Beijing / china",
                    FRName = "Pékin / Chine",
                    KRName = "베이징 / 중국"
                });
                // Hong_Kong at GMT+08:00. Its Chinese and Japanese names are identical strings, as
                // with Shanghai.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Hong_Kong",
                    ChineseName = "香港/中国",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "香港/中国",
                    ESName = "Hong Kong / China",
                    FRName = "Hong Kong / Chine",
                    KRName = "홍콩 / 중국"
                });
                // Irkutsk at GMT+08:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Irkutsk",
                    ChineseName = "伊尔库茨克",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "イルクーツク",
                    ESName = "Irkutsk",
                    FRName = "Irkoutsk",
                    KRName = "이르쿠츠크"
                });
                // Kuala_Lumpur at GMT+08:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kuala_Lumpur",
                    ChineseName = "吉隆坡",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "クアラルンプール",
                    ESName = "Kuala Lumpur",
                    FRName = "Kuala Lumpur",
                    KRName = "쿠알라 룸푸르"
                });
                // Perth at GMT+08:00. It is one of two Australia IDs in this list without the
                // daylight flag, the other being Brisbane; Darwin also leaves it unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Perth",
                    ChineseName = "佩思",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "パース",
                    ESName = "Perth",
                    FRName = "Perth",
                    KRName = "퍼스"
                });
                // Taipei closes GMT+08:00. Its names describe a time rather than a place, unlike
                // the other entries.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Taipei",
                    ChineseName = "台北时间",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "台北時間",
                    ESName = "Hora de taipei",
                    FRName = "Heure de Taipei",
                    KRName = "타이페이 시간"
                });
                #endregion     
                #region GMT+09:00
                // Opens the GMT+09:00 group of three, none with the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Seoul",
                    ChineseName = "首尔",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "ソウル",
                    ESName = "Seúl",
                    FRName = "Séoul",
                    KRName = "서울"
                });
                // Tokyo at GMT+09:00; the same in both branches.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tokyo",
                    ChineseName = "东京/日本",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "東京/日本",
                    ESName = "Tokio / japon",
                    FRName = "Tokyo / Japon",
                    KRName = "도쿄 / 일본"
                });
                // Yakutsk closes GMT+09:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yakutsk",
                    ChineseName = "雅库茨克",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "ヤクーツク",
                    ESName = "Yakutsk",
                    FRName = "Yakutsk",
                    KRName = "야쿠 츠크"
                });
                #endregion
                #region GMT+09:30
                // Darwin at GMT+09:30 with no daylight flag. Adelaide shares this offset but sets
                // the flag, and appears later, after the GMT+10:00 entries.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Darwin",
                    ChineseName = "达尔文",
                    Offset = "GMT+09:30",
                    UTCOffset = "UTC+09:30",
                    JPName = "ダーウィン",
                    ESName = "Darwin",
                    FRName = "Darwin",
                    KRName = "다윈"
                });
                #endregion   
                #region GMT+10:00
                // Brisbane opens this branch's first GMT+10:00 run of three. None of the three
                // sets the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Brisbane",
                    ChineseName = "布里斯班",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ブリスベン",
                    ESName = "Brisbane",
                    FRName = "Brisbane",
                    KRName = "브리즈번"
                });
                // Guam at GMT+10:00. Android11 moves it after Vladivostok.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Guam",
                    ChineseName = "关岛",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "グアム",
                    ESName = "Guam",
                    FRName = "Guam",
                    KRName = "괌"
                });
                // Magadan at GMT+10:00. Android11 moves it to the end of the GMT+10:00 run.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Magadan",
                    ChineseName = "马加丹",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "マガダン",
                    ESName = "Magadan",
                    FRName = "Magadan",
                    KRName = "마가 단"
                });
                #endregion
                #region GMT+09:30
                // Adelaide is GMT+09:30 but follows three GMT+10:00 entries, so this branch's
                // order is not monotonic here. It sets the daylight flag, unlike Darwin at the
                // same offset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Adelaide",
                    SupportDaylightTime = true,
                    ChineseName = "阿德莱德",
                    Offset = "GMT+09:30",
                    UTCOffset = "UTC+09:30",
                    JPName = "アデレード",
                    ESName = "Adelaide",
                    FRName = "Adelaide",
                    KRName = "애들레이드"
                });
                // Hobart at GMT+10:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Hobart",
                    SupportDaylightTime = true,
                    ChineseName = "霍巴特",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ホバート",
                    ESName = "Hobart",
                    FRName = "Hobart",
                    KRName = "호바트"
                });
                // Sydney at GMT+10:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Sydney",
                    SupportDaylightTime = true,
                    ChineseName = "悉尼",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "シドニー",
                    ESName = "Sydney",
                    FRName = "Sydney",
                    KRName = "시드니"
                });
                // Vladivostok ends the GMT+10:00 entries in this branch. Its Spanish and French
                // names repeat the city twice, and the values are the same in Android11.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Vladivostok",
                    ChineseName = "符拉迪沃斯托克/海参崴",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ウラジオストク",
                    ESName = "Vladivostok / Vladivostok",
                    FRName = "Vladivostok / Vladivostok",
                    KRName = "블라디보스토크"
                });
                #endregion
                #region GMT+12:00
                // Fiji at GMT+12:00, with the daylight flag set. There is no GMT+11:00 entry in
                // this branch, while Android11 adds Noumea.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Fiji",
                    SupportDaylightTime = true,
                    ChineseName = "斐济",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+12:00",
                    JPName = "フィジー",
                    ESName = "Fiji",
                    FRName = "Fiji",
                    KRName = "피지"
                });
                // Majuro at GMT+12:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Majuro",
                    ChineseName = "马朱罗",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+12:00",
                    JPName = "マジュロ",
                    ESName = "Majuro",
                    FRName = "Majuro",
                    KRName = "마주로"
                });
                #endregion
                #region GMT+13:00
                // In this branch Tongatapu at GMT+13:00 precedes Auckland at GMT+12:00. Android11
                // reverses the two, so the last entry differs between the lists.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Tongatapu",
                    ChineseName = "东加塔布",
                    Offset = "GMT+13:00",
                    UTCOffset = "UTC+13:00",
                    JPName = "トンガタプ島",
                    ESName = "Este Gatab",
                    FRName = "Est Gatab",
                    KRName = "통가 타푸"
                });
                #endregion
                #region GMT+12:00
                // Last entry of the Android5 list. Here Offset and UTCOffset both carry +12:00,
                // unlike the Android11 copy.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Auckland",
                    SupportDaylightTime = true,
                    ChineseName = "奥克兰",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+12:00",
                    JPName = "オークランド",
                    ESName = "Auckland",
                    FRName = "Auckland",
                    KRName = "오클랜드"
                });
                #endregion
                #endregion
                // Returns the 85-entry list directly; the else branch is never reached for
                // Android5.
                return timeZoneList;
            }
            else {
                // The Android11 list, built from scratch in the same way. It repeats most Android5
                // entries literally, so changing a shared zone's names in one block leaves the
                // other block unchanged unless both are edited.
                List<CustomeTimeZone> timeZoneList = new List<CustomeTimeZone>();

                #region GMT-11:00
                // Same values as the Android5 Midway entry and first here too. Index 0 is the same
                // zone in both lists.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Midway",
                    ChineseName = "中途岛",
                    Offset = "GMT-11:00",
                    UTCOffset = "UTC-11:00",
                    JPName = "ミッドウェー島",
                    ESName = "Midway",
                    FRName = "Midway",
                    KRName = "미드웨이"
                });
                #endregion
                #region GMT-10:00
                // Honolulu at GMT-10:00, identical to its Android5 counterpart.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Honolulu",
                    ChineseName = "檀香山",
                    Offset = "GMT-10:00",
                    UTCOffset = "UTC-10:00",
                    JPName = "ホノルル",
                    ESName = "Honolulu",
                    FRName = "Honolulu",
                    KRName = "호놀룰루"
                });
                #endregion
                #region GMT-09:00
                // Anchorage at GMT-09:00 with the daylight flag set, identical to the Android5
                // entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Anchorage",
                    SupportDaylightTime = true,
                    ChineseName = "安克雷奇",
                    Offset = "GMT-09:00",
                    UTCOffset = "UTC-09:00",
                    JPName = "アンカレッジ",
                    ESName = "Anclaje",
                    FRName = "Mouillage",
                    KRName = "앵커리지"
                });
                #endregion
                #region GMT-08:00
                // Opens GMT-08:00; Los_Angeles with the daylight flag set, as in Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Los_Angeles",
                    SupportDaylightTime = true,
                    ChineseName = "洛杉矶/美国太平洋",
                    Offset = "GMT-08:00",
                    UTCOffset = "UTC-08:00",
                    JPName = "ロサンゼルス/アメリカ太平洋",
                    ESName = "Los Angeles / Pacífico de los EE.UU.",
                    FRName = "Los Angeles / US Pacific",
                    KRName = "로스 앤젤레스 / 태평양 표준시"
                });
                // Tijuana, the second GMT-08:00 entry, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Tijuana",
                    SupportDaylightTime = true,
                    ChineseName = "提华纳/美国太平洋",
                    Offset = "GMT-08:00",
                    UTCOffset = "UTC-08:00",
                    JPName = "ティフアナ/アメリカ太平洋",
                    ESName = "Tijuana / Pacífico de los EE.UU.",
                    FRName = "Tijuana / US Pacific",
                    KRName = "티후아나 / 태평양 표준시"
                });
                #endregion
                #region GMT -7:00
                // Phoenix at GMT-07:00 with no daylight flag, while the two entries after it set
                // it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Phoenix",
                    ChineseName = "凤凰城美国山区",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "フェニックスアメリカ山岳部",
                    ESName = "Phoenix Américan Mountains",
                    FRName = "Phoenix Américan Mountains",
                    KRName = "피닉스 / MST"
                });
                // Chihuahua at GMT-07:00 with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Chihuahua",
                    SupportDaylightTime = true,
                    ChineseName = "奇瓦瓦",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "チワワ",
                    ESName = "Chihuahua",
                    FRName = "Chihuahua",
                    KRName = "치와와"
                });
                // Denver closes GMT-07:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Denver",
                    SupportDaylightTime = true,
                    ChineseName = "丹佛/美国山区",
                    Offset = "GMT-07:00",
                    UTCOffset = "UTC-07:00",
                    JPName = "デンバー/アメリカ山岳部",
                    ESName = "Denver / montañas Américanas",
                    FRName = "Denver / montagnes américaines",
                    KRName = "덴버 / 미국"
                });
                #endregion
                #region GMT-06:00
                // Costa_Rica opens GMT-06:00 with no daylight flag, the same four-entry group as
                // in Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Costa_Rica",
                    ChineseName = "哥斯达黎加/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "コスタリカ/アメリカ中部",
                    ESName = "Costa Rica / America Central",
                    FRName = "Costa Rica / Amérique centrale",
                    KRName = "코스타리카 / 미국"
                });
                // Mexico_City, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Mexico_City",
                    SupportDaylightTime = true,
                    ChineseName = "墨西哥城/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "メキシコシティ/アメリカ中部",
                    ESName = "Ciudad de México / America Central",
                    FRName = "Mexico / Amérique centrale",
                    KRName = "멕시코 시티 / 중부 표준시"
                });
                // Regina at GMT-06:00; the daylight flag is left unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Regina",
                    ChineseName = "里贾纳/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "レジャイナ/アメリカ中部",
                    ESName = "Regina / America Central",
                    FRName = "Regina / Amérique centrale",
                    KRName = "레지나 / 중부 표준시"
                });
                // Chicago closes GMT-06:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Chicago",
                    SupportDaylightTime = true,
                    ChineseName = "芝加哥/美国中部",
                    Offset = "GMT-06:00",
                    UTCOffset = "UTC-06:00",
                    JPName = "シカゴ/アメリカ中部",
                    ESName = "Chicago / America Central",
                    FRName = "Chicago / Amérique centrale",
                    KRName = "시카고 / 중부 표준시"
                });
                #endregion
                #region GMT-05:00
                // Bogota at GMT-05:00. In this branch New_York follows it directly, so both
                // GMT-05:00 entries are adjacent.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Bogota",
                    ChineseName = "波哥大/哥伦比亚",
                    Offset = "GMT-05:00",
                    UTCOffset = "UTC-05:00",
                    JPName = "ボゴタ/コロンビア",
                    ESName = "Bogota / colombia",
                    FRName = "Bogota / Colombie",
                    KRName = "보고타 / 콜롬비아"
                });
                // New_York, with the daylight flag set. It ends the GMT-05:00 entries here.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/New_York",
                    SupportDaylightTime = true,
                    ChineseName = "纽约/美国东部",
                    Offset = "GMT-05:00",
                    UTCOffset = "UTC-05:00",
                    JPName = "ニューヨーク/アメリカ東部",
                    ESName = "Nueva York / Este de los Estados Unidos",
                    FRName = "New York / Est des États-Unis",
                    KRName = "뉴욕 / 미국"
                });
                #endregion
                #region GMT-04:30
                // In this branch Caracas sits in its own GMT-04:30 region after New_York, which
                // keeps the entries from GMT-11:00 to GMT-04:00 in ascending offset order.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Caracas",
                    ChineseName = "加拉加斯/委内瑞拉",
                    Offset = "GMT-04:30",
                    UTCOffset = "UTC-04:30",
                    JPName = "カラカス/ベネズエラ",
                    ESName = "Caracas / Venezuela",
                    FRName = "Caracas / Venezuela",
                    KRName = "카라카스 / 베네수엘라"
                });
                #endregion
                #region GMT-04:00
                // Barbados opens GMT-04:00, with no daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Barbados",
                    ChineseName = "巴巴多斯/大西洋",
                    Offset = "GMT-04:00",
                    UTCOffset = "UTC-04:00",
                    JPName = "バルバドス/大西洋",
                    ESName = "Barbados / Atlantic",
                    FRName = "Barbade / Atlantique",
                    KRName = "바베이도스 / 대서양"
                });



                // Manaus closes GMT-04:00, identical to the Android5 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Manaus",
                    ChineseName = "马瑙斯/亚马逊",
                    Offset = "GMT-04:00",
                    UTCOffset = "UTC-04:00",
                    JPName = "マナウス/アマゾン",
                    ESName = "Manaus / Amazon",
                    FRName = "Manaus / Amazon",
                    KRName = "마나우스 / 아마존"
                });
                #endregion
                #region GMT-03:00
                // Halifax opens the seven-entry GMT-03:00 group of this branch.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Halifax",
                    ChineseName = "美洲/哈利法克斯 ",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "アメリカ州/ハリファックス",
                    ESName = "America/Halifax",
                    FRName = "Amérique/Halifax",
                    KRName = "미주/핼리팩스"

                });
                // Santiago at GMT-03:00 with no daylight flag; Recife, which follows, is new in
                // this branch.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Santiago",
                    ChineseName = "圣地亚哥",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "サンディエゴ",
                    ESName = "Santiago",
                    FRName = "Santiago",
                    KRName = "산티아고"
                });
                // Recife exists only in the Android11 list. An Android5 device receives no entry
                // with this ID, so any zone ID stored from this list may be absent from the other.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Recife",
                    ChineseName = "美洲/累西腓",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "アメリカ州/レシフェ",
                    ESName = "America/Recife",
                    FRName = "Amérique/Recife",
                    KRName = "미국/헤시피"

                });
                // Sao_Paulo, with the daylight flag set, now the fourth GMT-03:00 entry because
                // Recife precedes it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Sao_Paulo",
                    SupportDaylightTime = true,
                    ChineseName = "圣保罗",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "サンパウロ",
                    ESName = "Sao paulo",
                    FRName = "Sao paulo",
                    KRName = "세인트 폴"
                });
                // Uses the three-part ID America/Argentina/Buenos_Aires, unlike the Android5
                // America/Buenos_Aires. Its localized names spell out all three parts.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Argentina/Buenos_Aires",
                    ChineseName = "美洲/阿根廷/布宜诺斯艾利斯",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "アメリカ州/アルゼンチン/ブエノスアイレス",
                    ESName = "America/Argentina/Buenos Aires",
                    FRName = "Amérique/Argentine/Buenos Aires",
                    KRName = "미주/아르헨티나/부에노스아이레스"
                });
                // Godthab at GMT-03:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Godthab",
                    SupportDaylightTime = true,
                    ChineseName = "戈特霍布",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "ヌーク",
                    ESName = "Godthab",
                    FRName = "Godthab",
                    KRName = "고트 호브"
                });
                // Montevideo closes GMT-03:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/Montevideo",
                    SupportDaylightTime = true,
                    ChineseName = "蒙得维的亚/乌拉圭",
                    Offset = "GMT-03:00",
                    UTCOffset = "UTC-03:00",
                    JPName = "モンテビデオ/ウルグアイ",
                    ESName = "Montevideo / Uruguay",
                    FRName = "Montevideo / Uruguay",
                    KRName = "몬테비데오 / 우루과이"
                });
                #endregion 
                #region GMT-03:30
                // St_Johns at GMT-03:30 still follows the GMT-03:00 group in this branch, so the
                // ascending order breaks here as in Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "America/St_Johns",
                    SupportDaylightTime = true,
                    ChineseName = "圣约翰/纽芬兰",
                    Offset = "GMT-03:30",
                    UTCOffset = "UTC-03:30",
                    JPName = "セントジョン/ニューファンドランド",
                    ESName = "San Juan / Terranova",
                    FRName = "St. John / Terre Neuve",
                    KRName = "세인트 존스 / 뉴 펀들 랜드"
                });
                #endregion
                #region GMT-02:00
                // The only GMT-02:00 entry, identical in both lists.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/South_Georgia",
                    ChineseName = "南乔治亚",
                    Offset = "GMT-02:00",
                    UTCOffset = "UTC-02:00",
                    JPName = "サウスジョージア",
                    ESName = "Georgia del sur",
                    FRName = "Géorgie du Sud",
                    KRName = "사우스 조지아"
                });
                #endregion
                #region  GMT-01:00
                // Azores at GMT-01:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/Azores",
                    SupportDaylightTime = true,
                    ChineseName = "亚述尔群岛",
                    Offset = "GMT-01:00",
                    UTCOffset = "UTC-01:00",
                    JPName = "アゾレス諸島",
                    ESName = "Azores",
                    FRName = "Azores",
                    KRName = "아 조레스 제도"
                });

                // Cape_Verde at GMT-01:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Atlantic/Cape_Verde",
                    ChineseName = "佛得角",
                    Offset = "GMT-01:00",
                    UTCOffset = "UTC-01:00",
                    JPName = "カーボベルデ",
                    ESName = "Cape Verde",
                    FRName = "Cape Verde",
                    KRName = "카보 베르데"
                });
                #endregion
                #region GMT+00:00
                // Etc/UTC is new in this branch and opens the GMT+00:00 group. Every localized
                // name is the ID itself, and the daylight flag is left at its default.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Etc/UTC",
                    ChineseName = "Etc/UTC",
                    Offset = "GMT+00:00",
                    UTCOffset = "UTC+00:00",
                    JPName = "Etc/UTC",
                    ESName = "Etc/UTC",
                    FRName = "Etc/UTC",
                    KRName = "Etc/UTC"
                });

                // London comes second at GMT+00:00 here, while Android5 lists it after Casablanca.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/London",
                    SupportDaylightTime = true,
                    ChineseName = "伦敦/格林尼治",
                    Offset = "GMT+00:00",
                    UTCOffset = "UTC+00:00",
                    JPName = "ロンドン/グリニッジ",
                    ESName = "Londres / Greenwich",
                    FRName = "Londres / Greenwich",
                    KRName = "런던 / 그리니치"
                });

                // Casablanca is last at GMT+00:00 in this branch, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Casablanca",
                    SupportDaylightTime = true,
                    ChineseName = "卡萨布兰卡",
                    Offset = "GMT+00:00",
                    UTCOffset = "UTC+00:00",
                    JPName = "カサブランカ",
                    ESName = "Casablanca",
                    FRName = "Casablanca",
                    KRName = "카사 블랑카"
                });
                #endregion
                #region GMT+01:00
                // Amsterdam opens the GMT+01:00 group, which has seven entries in this branch.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Amsterdam",
                    SupportDaylightTime = true,
                    ChineseName = "阿姆斯特丹/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "アムステルダム/中央ヨーロッパ",
                    ESName = "Amsterdam / Europa Central",
                    FRName = "Amsterdam / Europe centrale",
                    KRName = "암스테르담 / 중부 유럽"
                });
                // Belgrade at GMT+01:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Belgrade",
                    SupportDaylightTime = true,
                    ChineseName = "贝尔格莱德/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ベオグラード/中央ヨーロッパ",
                    ESName = "Belgrado / Europa Central",
                    FRName = "Belgrade / Europe centrale",
                    KRName = "베오그라드 / 중부 유럽"
                });
                // Brussels at GMT+01:00, with the daylight flag set; Madrid follows.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Brussels",
                    SupportDaylightTime = true,
                    ChineseName = "布鲁塞尔/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ブリュッセル/中央ヨーロッパ",
                    ESName = "Bruselas / Europa Central",
                    FRName = "Bruxelles / Europe centrale",
                    KRName = "브뤼셀 / 중부 유럽"

                });
                // Madrid exists only in this list and sets the daylight flag. Its names use the
                // region/city form.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Madrid",
                    SupportDaylightTime = true,
                    ChineseName = "欧洲/马德里",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ヨーロッパ/マドリード",
                    ESName = "Europa/Madrid",
                    FRName = "Europe/Madrid",
                    KRName = "유럽/마드리드"
                });
                // Sarajevo at GMT+01:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Sarajevo",
                    SupportDaylightTime = true,
                    ChineseName = "萨拉热窝/中欧",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "サラエヴォ/中央ヨーロッパ",
                    ESName = "Sarajevo / Europa Central",
                    FRName = "Sarajevo / Europe centrale",
                    KRName = "사라예보 / 중부 유럽"
                });
                // Windhoek at GMT+01:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Windhoek",
                    SupportDaylightTime = true,
                    ChineseName = "温得和克",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ウィントフック",
                    ESName = "Windhoek",
                    FRName = "Windhoek",
                    KRName = "빈트 후크"
                });
                // Brazzaville closes GMT+01:00 and is the only entry in the group without the
                // daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Brazzaville",
                    ChineseName = "布拉扎维/西部非洲",
                    Offset = "GMT+01:00",
                    UTCOffset = "UTC+01:00",
                    JPName = "ブラザヴィル/西アフリカ",
                    ESName = "Brazzaville / África Occidental",
                    FRName = "Brazzaville / Afrique de l'Ouest",
                    KRName = "브라자빌 / 서 아프리카"
                });
                #endregion
                #region GMT+02:00
                // Amman opens the GMT+02:00 group, the same seven entries as Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Amman",
                    SupportDaylightTime = true,
                    ChineseName = "安曼/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "アンマン/東ヨーロッパ",
                    ESName = "Amman / Europa del Este",
                    FRName = "Amman / Europe de l'Est",
                    KRName = "암만 / 동유럽"
                });
                // Athens at GMT+02:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Athens",
                    SupportDaylightTime = true,
                    ChineseName = "雅典/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "アテネ/東ヨーロッパ",
                    ESName = "Atenas / Europa del Este",
                    FRName = "Athènes / Europe de l'Est",
                    KRName = "아테네 / 동유럽"
                });
                // Beirut at GMT+02:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Beirut",
                    SupportDaylightTime = true,
                    ChineseName = "贝鲁特/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ベイルート/東ヨーロッパ",
                    ESName = "Beirut / Europa del Este",
                    FRName = "Beyrouth / Europe de l'Est",
                    KRName = "베이루트 / 동유럽"
                });
                // Cairo at GMT+02:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Cairo",
                    SupportDaylightTime = true,
                    ChineseName = "开罗/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "カイロ/東ヨーロッパ",
                    ESName = "El Cairo / Europa del Este",
                    FRName = "Le Caire / Europe de l'Est",
                    KRName = "카이로 / 동유럽"
                });
                // Helsinki at GMT+02:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Helsinki",
                    SupportDaylightTime = true,
                    ChineseName = "赫尔辛基/东欧",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ヘルシンキ/東ヨーロッパ",
                    ESName = "Helsinki / Europa del Este",
                    FRName = "Helsinki / Europe de l'Est",
                    KRName = "헬싱키 / 동유럽"
                });
                // Jerusalem at GMT+02:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Jerusalem",
                    SupportDaylightTime = true,
                    ChineseName = "耶路撒冷/以色列",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "エルサレム/イスラエル",
                    ESName = "Jerusalem / Israel",
                    FRName = "Jérusalem / Israël",
                    KRName = "예루살렘 / 이스라엘"

                });
                // Harare closes GMT+02:00, with the daylight flag unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Harare",
                    ChineseName = "哈拉雷/中部非洲",
                    Offset = "GMT+02:00",
                    UTCOffset = "UTC+02:00",
                    JPName = "ハラレ/中部アフリカ",
                    ESName = "Harare / Africa Central",
                    FRName = "Harare / Afrique centrale",
                    KRName = "하라레 / 중앙 아프리카"
                });
                #endregion
                #region GMT+03:00
                // Istanbul exists only in this list. It opens GMT+03:00 and is the only entry at
                // that offset that sets the daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Istanbul",
                    SupportDaylightTime = true,
                    ChineseName = "欧洲/伊斯坦布尔",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "ヨーロッパ/イスタンブール",
                    ESName = "Europa/Estambul",
                    FRName = "Europe/Istanbul",
                    KRName = "유럽/이스탐불"
                });
                // Minsk at GMT+03:00 with no daylight flag, now second because Istanbul precedes
                // it.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Minsk",
                    ChineseName = "明斯克",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "ミンスク",
                    ESName = "Minsk",
                    FRName = "Minsk",
                    KRName = "민스크"
                });
                // Baghdad at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Baghdad",
                    ChineseName = "巴格达",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "バグダード",
                    ESName = "Bagdad",
                    FRName = "Bagdad",
                    KRName = "바그다드"

                });
                // Moscow at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Europe/Moscow",
                    ChineseName = "莫斯科",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "モスクワ",
                    ESName = "Moscú",
                    FRName = "Moscou",
                    KRName = "모스크바"
                });
                // Kuwait at GMT+03:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kuwait",
                    ChineseName = "科威特",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "クウェート",
                    ESName = "Kuwait",
                    FRName = "Koweït",
                    KRName = "쿠웨이트"
                });
                // Nairobi, the last whole-hour GMT+03:00 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Africa/Nairobi",
                    ChineseName = "内罗毕/东部非洲",
                    Offset = "GMT+03:00",
                    UTCOffset = "UTC+03:00",
                    JPName = "ナイロビ/東アフリカ",
                    ESName = "Nairobi / Africa del Este",
                    FRName = "Nairobi / Afrique de l'Est",
                    KRName = "나이로비 / 동 아프리카"
                });
                // Tehran at GMT+03:30 with the daylight flag set, placed as in Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tehran",
                    SupportDaylightTime = true,
                    ChineseName = "德黑兰/伊朗",
                    Offset = "GMT+03:30",
                    UTCOffset = "UTC+03:30",
                    JPName = "テヘラン/イラン",
                    ESName = "Teherán / Irán",
                    FRName = "Téhéran / Iran",
                    KRName = "테헤란 /이란"
                });
                #endregion
                #region GMT+04:00
                // Baku opens GMT+04:00 and is the only entry at that offset with the daylight
                // flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Baku",
                    SupportDaylightTime = true,
                    ChineseName = "巴库",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "バクー",
                    ESName = "Bakú",
                    FRName = "Bakou",
                    KRName = "바쿠"
                });
                // Tbilisi at GMT+04:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tbilisi",
                    ChineseName = "第比利斯",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "トビリシ",
                    ESName = "Tbilisi",
                    FRName = "Tbilissi",
                    KRName = "트빌리시"
                });
                // Yerevan at GMT+04:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yerevan",
                    ChineseName = "埃里温",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "エレバン",
                    ESName = "Yerevan",
                    FRName = "Erevan",
                    KRName = "예 레반"
                });
                // Dubai closes GMT+04:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Dubai",
                    ChineseName = "迪拜",
                    Offset = "GMT+04:00",
                    UTCOffset = "UTC+04:00",
                    JPName = "ドバイ",
                    ESName = "Dubai",
                    FRName = "Dubai",
                    KRName = "두바이"

                });
                #endregion
                #region GMT+04:30
                // Kabul, the only GMT+04:30 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kabul",
                    ChineseName = "喀布尔/阿富汗",
                    Offset = "GMT+04:30",
                    UTCOffset = "UTC+04:30",
                    JPName = "カーブル/アフガニスタン",
                    ESName = "Kabul / Afganistán",
                    FRName = "Kaboul / Afghanistan",
                    KRName = "카불 / 아프가니스탄"
                });
                #endregion
                #region GMT+05:00
                // Karachi opens GMT+05:00, with no daylight flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Karachi",
                    ChineseName = "卡拉奇",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "カラチ",
                    ESName = "Karachi",
                    FRName = "Karachi",
                    KRName = "카라치"
                });
                // Asia/Oral at GMT+05:00, identical to the Android5 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Oral",
                    ChineseName = "乌拉尔",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "ウラル",
                    ESName = "Ural",
                    FRName = "Ural",
                    KRName = "경구"
                });
                // Yekaterinburg closes GMT+05:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yekaterinburg",
                    ChineseName = "叶卡捷林堡",
                    Offset = "GMT+05:00",
                    UTCOffset = "UTC+05:00",
                    JPName = "エカテリンブルク",
                    ESName = "Ekaterimburgo",
                    FRName = "Iekaterinbourg",
                    KRName = "예 카테 린 부르크"
                });
                #endregion
                #region GMT+05:30
                // Uses Asia/Kolkata rather than the Android5 Asia/Calcutta, and its names take the
                // region/city form.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kolkata",
                    ChineseName = "亚洲/加尔各答",
                    Offset = "GMT+05:30",
                    UTCOffset = "UTC+05:30",
                    JPName = "アジア/コルカタ",
                    ESName = "Asia/Kolkata",
                    FRName = "Asie/Kolkata",
                    KRName = "아시아/캘커타"
                });
                // Colombo, the second GMT+05:30 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Colombo",
                    ChineseName = "科伦坡",
                    Offset = "GMT+05:30",
                    UTCOffset = "UTC+05:30",
                    JPName = "コロンボ",
                    ESName = "Colombo",
                    FRName = "Colombo",
                    KRName = "콜롬보"
                });
                #endregion
                #region GMT+05:45
                // Uses Asia/Kathmandu, spelled differently from the Android5 Asia/Katmandu. This
                // is the quarter-hour offset GMT+05:45, so its minutes are 45.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kathmandu",
                    ChineseName = "亚洲/加德满都",
                    Offset = "GMT+05:45",
                    UTCOffset = "UTC+05:45",
                    JPName = "アジア／カトマンズ",
                    ESName = "Asia/Katmandú",
                    FRName = "Asie/Kathmandu",
                    KRName = "아시아/까뜨만두"
                });
                #endregion
                #region GMT+06:00
                // Almaty, the only GMT+06:00 entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Almaty",
                    ChineseName = "阿拉木图",
                    Offset = "GMT+06:00",
                    UTCOffset = "UTC+06:00",
                    JPName = "アルマトイ",
                    ESName = "Almaty",
                    FRName = "Almaty",
                    KRName = "알마티"
                });
                #endregion
                #region GMT+06:30
                // Uses Asia/Yangon rather than the Android5 Asia/Rangoon. It is the only GMT+06:30
                // entry.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yangon",
                    ChineseName = "亚洲/仰光",
                    Offset = "GMT+06:30",
                    UTCOffset = "UTC+06:30",
                    JPName = "アジア/ヤンゴン",
                    ESName = "Asia/Yangón",
                    FRName = "Asie/Yangon",
                    KRName = "아시아/양곤"
                });
                #endregion
                #region GMT+07:00
                // Krasnoyarsk opens GMT+07:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Krasnoyarsk",
                    ChineseName = "克拉斯诺亚尔斯克",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "クラスノヤルスク",
                    ESName = "Krasnoyarsk",
                    FRName = "Krasnoyarsk",
                    KRName = "크라스 노야 르 스크"
                });
                // Bangkok at GMT+07:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Bangkok",
                    ChineseName = "曼谷",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "バンコク",
                    ESName = "Bangkok",
                    FRName = "Bangkok",
                    KRName = "방콕"
                });
                // Jakarta closes GMT+07:00, with names in the region/city form.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Jakarta",
                    ChineseName = "亚洲/雅加达",
                    Offset = "GMT+07:00",
                    UTCOffset = "UTC+07:00",
                    JPName = "アジア/ジャカルタ",
                    ESName = "Asia/Jakarta",
                    FRName = "Asie/Jakarta",
                    KRName = "아시아/쟈카르타"
                });
                #endregion
                #region GMT+08:00
                // Shanghai opens the six-entry GMT+08:00 group, none of which sets the daylight
                // flag.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Shanghai",
                    ChineseName = "北京/中国",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "北京/中国",
                    ESName = "Beijing / china",
                    FRName = "Pékin / Chine",
                    KRName = "베이징 / 중국"
                });
                // Hong_Kong at GMT+08:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Hong_Kong",
                    ChineseName = "香港/中国",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "香港/中国",
                    ESName = "Hong Kong / China",
                    FRName = "Hong Kong / Chine",
                    KRName = "홍콩 / 중국"
                });
                // Irkutsk at GMT+08:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Irkutsk",
                    ChineseName = "伊尔库茨克",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "イルクーツク",
                    ESName = "Irkutsk",
                    FRName = "Irkoutsk",
                    KRName = "이르쿠츠크"
                });
                // Kuala_Lumpur at GMT+08:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Kuala_Lumpur",
                    ChineseName = "吉隆坡",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "クアラルンプール",
                    ESName = "Kuala Lumpur",
                    FRName = "Kuala Lumpur",
                    KRName = "쿠알라 룸푸르"
                });
                // Perth at GMT+08:00; the daylight flag is left unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Perth",
                    ChineseName = "佩思",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "パース",
                    ESName = "Perth",
                    FRName = "Perth",
                    KRName = "퍼스"
                });
                // Taipei closes GMT+08:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Taipei",
                    ChineseName = "台北时间",
                    Offset = "GMT+08:00",
                    UTCOffset = "UTC+08:00",
                    JPName = "台北時間",
                    ESName = "Hora de taipei",
                    FRName = "Heure de Taipei",
                    KRName = "타이페이 시간"
                });
                #endregion     
                #region GMT+09:00
                // Seoul opens GMT+09:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Seoul",
                    ChineseName = "首尔",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "ソウル",
                    ESName = "Seúl",
                    FRName = "Séoul",
                    KRName = "서울"
                });
                // Tokyo at GMT+09:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Tokyo",
                    ChineseName = "东京/日本",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "東京/日本",
                    ESName = "Tokio / japon",
                    FRName = "Tokyo / Japon",
                    KRName = "도쿄 / 일본"
                });
                // Yakutsk closes GMT+09:00.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Yakutsk",
                    ChineseName = "雅库茨克",
                    Offset = "GMT+09:00",
                    UTCOffset = "UTC+09:00",
                    JPName = "ヤクーツク",
                    ESName = "Yakutsk",
                    FRName = "Yakutsk",
                    KRName = "야쿠 츠크"
                });
                #endregion
                #region GMT+09:30
                // Darwin at GMT+09:30 with no daylight flag. In this branch Adelaide appears two
                // entries later.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Darwin",
                    ChineseName = "达尔文",
                    Offset = "GMT+09:30",
                    UTCOffset = "UTC+09:30",
                    JPName = "ダーウィン",
                    ESName = "Darwin",
                    FRName = "Darwin",
                    KRName = "다윈"
                });
                #endregion   
                #region GMT+10:00
                // Brisbane opens the GMT+10:00 region, which here holds seven entries in a
                // different order from Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Brisbane",
                    ChineseName = "布里斯班",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ブリスベン",
                    ESName = "Brisbane",
                    FRName = "Brisbane",
                    KRName = "브리즈번"
                });
                // Adelaide at GMT+09:30 with the daylight flag set. It comes directly after
                // Brisbane at GMT+10:00, so the order dips back to a smaller offset here.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Adelaide",
                    SupportDaylightTime = true,
                    ChineseName = "阿德莱德",
                    Offset = "GMT+09:30",
                    UTCOffset = "UTC+09:30",
                    JPName = "アデレード",
                    ESName = "Adelaide",
                    FRName = "Adelaide",
                    KRName = "애들레이드"
                });
                // Vladivostok at GMT+10:00, placed earlier than in Android5.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Vladivostok",
                    ChineseName = "符拉迪沃斯托克/海参崴",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ウラジオストク",
                    ESName = "Vladivostok / Vladivostok",
                    FRName = "Vladivostok / Vladivostok",
                    KRName = "블라디보스토크"
                });
                // Guam at GMT+10:00; the daylight flag is left unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Guam",
                    ChineseName = "关岛",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "グアム",
                    ESName = "Guam",
                    FRName = "Guam",
                    KRName = "괌"
                });
                // Hobart at GMT+10:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Hobart",
                    SupportDaylightTime = true,
                    ChineseName = "霍巴特",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "ホバート",
                    ESName = "Hobart",
                    FRName = "Hobart",
                    KRName = "호바트"
                });
                // Sydney at GMT+10:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Australia/Sydney",
                    SupportDaylightTime = true,
                    ChineseName = "悉尼",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "シドニー",
                    ESName = "Sydney",
                    FRName = "Sydney",
                    KRName = "시드니"
                });
                // Magadan closes the GMT+10:00 run in this branch.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Asia/Magadan",
                    ChineseName = "马加丹",
                    Offset = "GMT+10:00",
                    UTCOffset = "UTC+10:00",
                    JPName = "マガダン",
                    ESName = "Magadan",
                    FRName = "Magadan",
                    KRName = "마가 단"
                });
                #endregion
                #region GMT+11:00
                // Noumea exists only in this list and is the only GMT+11:00 entry in either list.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Noumea",
                    ChineseName = "太平洋/努美阿",
                    Offset = "GMT+11:00",
                    UTCOffset = "UTC+11:00",
                    JPName = "太平洋／ヌメア",
                    ESName = "Pacífico/Noumea",
                    FRName = "Pacifique/Nouméa",
                    KRName = "태평양/누메아"
                });
                #endregion
                #region GMT+12:00
                // Fiji at GMT+12:00, with the daylight flag set.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Fiji",
                    SupportDaylightTime = true,
                    ChineseName = "斐济",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+12:00",
                    JPName = "フィジー",
                    ESName = "Fiji",
                    FRName = "Fiji",
                    KRName = "피지"
                });
                // Majuro at GMT+12:00; the daylight flag is unset.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Majuro",
                    ChineseName = "马朱罗",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+12:00",
                    JPName = "マジュロ",
                    ESName = "Majuro",
                    FRName = "Majuro",
                    KRName = "마주로"
                });
                #endregion
                #region GMT+12:00
                // In this branch Offset reads GMT+12:00 and UTCOffset reads UTC+13:00. It is the
                // only entry in either list whose two fields carry different numbers, so code
                // reading one field cannot assume the other holds the same value.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Auckland",
                    SupportDaylightTime = true,
                    ChineseName = "奥克兰",
                    Offset = "GMT+12:00",
                    UTCOffset = "UTC+13:00",
                    JPName = "オークランド",
                    ESName = "Auckland",
                    FRName = "Auckland",
                    KRName = "오클랜드"
                });
                #endregion
                #region GMT+13:00
                // Tongatapu at GMT+13:00 is the last entry of the Android11 list, after Auckland,
                // the reverse of the Android5 order.
                timeZoneList.Add(new CustomeTimeZone()
                {
                    TimeZoneID = "Pacific/Tongatapu",
                    ChineseName = "东加塔布",
                    Offset = "GMT+13:00",
                    UTCOffset = "UTC+13:00",
                    JPName = "トンガタプ島",
                    ESName = "Este Gatab",
                    FRName = "Est Gatab",
                    KRName = "통가 타푸"
                });
                #endregion

                // Returns the 90-entry list.
                return timeZoneList;
            }
        }

        /// <summary>
        /// Maps a platform string to a list type. Null, empty or unknown strings, and strings that
        /// differ from a listed one only by case, all reach the final else and return Android11.
        /// Example: "rk3368" appears only in android51List, so it returns Android5; "rk356x"
        /// matches the first test and returns Android11.
        /// </summary>
        public static DeviceTimeZoneType GetDeviceTimeZoneType(string plateform) {
            // The Android11 list is tested first. With the current contents the two lists share no
            // string, so the order of the tests does not change any result.
            if (android11List.Contains(plateform)) {
                return DeviceTimeZoneType.Android11;
            } 
            else if (android51List.Contains(plateform)) {
                // Reached only when the platform is absent from android11List and present in
                // android51List.
                return DeviceTimeZoneType.Android5;
            }
            else {
                // Fallback that equals GetTimeZoneList's default parameter, so an unknown platform
                // and a call with no argument get the same 90-entry list.
                return DeviceTimeZoneType.Android11;
            }
        }
    }
}
