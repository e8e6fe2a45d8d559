/*
 * Immutable record of an achievement's identifier and completion percentage; no range check is
 * applied to the percentage.
 */
namespace NorbeDor
{
    public class Achievement
    {
        public string Identifier { get; private set; }
        public float PercentComplete { get; private set; }

        public Achievement(string identifier, float percentComplete)
        {
            Identifier = identifier;
            PercentComplete = percentComplete;
        }
    }
}
