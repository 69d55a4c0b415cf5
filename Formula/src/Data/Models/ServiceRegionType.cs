namespace Formula.Data.Models
{
    /// <summary>
    /// Region a service is offered in.
    /// </summary>
    public enum ServiceRegionType
    {
        Asia,
        Australasia,
        Brazil,
        China,
        CorpEn,
        EuropeFrance,
        EuropeGermany,
        EuropeRussia,
        EuropeUk,
        Format,
        GlobalChina,
        GlobalJapan,
        GlobalStatistics,
        India,
        Japan,
        Kakao,
        Korea,
        KoreaKakao,
        KoreaStatistics,
        Latina,
        Mena,
        MiddleEast,
        Net,
        Netease,
        NorthAmerica,
        Portugal,
        Spain,
        Taiwan,
        Turkey,
        World,
    }
}
