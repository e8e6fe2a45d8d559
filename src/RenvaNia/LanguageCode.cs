/*
 * Language codes; a member's name is the suffix of that language's strings file.
 */
namespace RenvaNia
{
    public enum LanguageCode
    {
        Undefined,
        AF, AR, BA, BE, BG, CA, ZH, CS, DA, NL, EN, ET, FA, FI, FR, DE, EL, HE, HU, IS, ID, IT, JA, KO, LA,
        LT, NO, PL, PT, RO, RU, SH, SK, SL, ES, SW, TH, TR, UK, VI
    }
}
