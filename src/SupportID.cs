/*
 * Shows the support identifier in the attached Text, and retries once a second until it gets a
 * non-empty value. Awake also reads and acknowledges each pending support response until the
 * client returns -1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Text))]
public class SupportID : MonoBehaviour
{
	private Text m_label;
	
	private void Awake()
	{
		m_label = GetComponent<Text>();
		
		for (int id = NoodleNewsClient.GetSupportResponseId(); id != -1; id = NoodleNewsClient.GetSupportResponseId())
		{
			string response = NoodleNewsClient.GetSupportResponseContent(id);
			NoodleNewsClient.AcknowledgeSupportResponse(id);
		}
	}
	
	// Force an update until the pseudonym is returned by the webservice
	private IEnumerator UpdateIdentifier()
	{
		// Stops as soon as the label holds text, so when Start already got an identifier the loop
		// body never runs.
		while (m_label.text == string.Empty)
		{
			m_label.text = NoodleNewsClient.GetSupportIdentifier();
			yield return new WaitForSeconds(1.0f);
		}
		yield return null;
	}
	
	// Use this for initialization
	private void Start()
	{
		m_label.text = NoodleNewsClient.GetSupportIdentifier();
		
		StartCoroutine(UpdateIdentifier());
	}
}
