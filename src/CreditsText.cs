/*
 * Builds the credits once in Start as rich text and writes it to the assigned Text. Each section
 * has a localized heading wrapped in black size-35 tags, then its names one per line, then a blank
 * line before the next heading. The title is the localized CreditsTitle string followed by a blank
 * line. The last block, a font credit, is set entirely at size 35 and has no trailing newline.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using RenvaNia;

public class CreditsText : MonoBehaviour 
{
    #region inspector members
    
    [SerializeField]
    private Text _text = null;
    
    #endregion

	// Use this for initialization
	private void Start () {

		var sb = new StringBuilder();
		sb.Append(LocalizationManager.LocalizedString("CreditsTitle"));
		sb.Append("\n\n");

		// {0} takes the localized heading, and the trailing newline puts the names on the
		// following line.
		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsMain"));
		sb.Append("Tomas \"Comet\" Lindqvist\n\n");

		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("HalloweenLabel"));
		sb.Append("Oskar Brenner\n\n");

		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsVerySpecialThanksTo"));
		sb.Append("Greta Lindqvist\nTeam Bluefox\nKarl Brenner\n\n");

		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsSpecialThanksTo"));
		sb.Append("Ingrid Lindqvist\nTomas Lindqvist\nSofia Lindqvist\n\n");

		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsLocalization")); 
		sb.Append("Keywords Studios\nDiego Ruiz Moreno\nLukas Weber\nAnton Kowal\n\n");

		sb.AppendFormat ("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsBetatesters"));
		// The closing ellipsis line shows in the text after the last name.
		sb.Append("Emil Brenner\nOskar Brenner\nNils Hartmann\nArvid Holm\nCarlos Mendes\nErik Sand\nFelix Roth\nHugo Lind\nAnna Berg\nOtto Berg\nSimon Falk\nDiego Ruiz Moreno\nLeo Winter\nJonas Keller\nDaniel Varga\nAdam Varga\nNoah Fischer\nIvan Sokol\nBruno Lang\nMiles Carter\nPaul Richter\nViktor Stoyan\nElias Graf\nKamil Novy\nOliver Marsh\nRyan Cole\nNora Blake\nOwen Price\nGregor Vance\nLars Dahl\nKevin Moss\nRudolf Stein\nSven Ek\nMats Lund\nTimo Reed\nBoris Lenz\nYusuf Kaya\nDario Conti\n...\n\n");

		sb.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsFont"));
        sb.Append("<size=35>Alex Morgan (alex.morgan@fonts.example),\nwith Reserved Font Names “Amatic” “Amatic Bold” and “Amatic Regular”\nThis Font Software is licensed under the SIL Open Font License, Version 1.1.</size>");

		// The text is written in one assignment, and nothing in this class rebuilds it afterwards.
		_text.text = sb.ToString();
	}
}
