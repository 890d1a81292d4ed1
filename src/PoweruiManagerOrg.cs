using PowerUI;
using Nitro;
using Nitro.Script;
using UnityHttp;
using UnityEngine;
/// <summary>
/// Simple HTML file loader
/// </summary>	
public class PoweruiManagerOrg : MonoBehaviour
{
	/// <summary>
	/// HTML file to load
	/// </summary>	
	public TextAsset HtmlFile;
	
    void Start()
    {
		// Start:
		UI.Start();

		// With no HTML file the UI is still started, and Update and OnGUI keep running on an empty
		// document every frame.
		if(HtmlFile != null)
		{
			// Parse it:
			UI.document.body.innerHTML = HtmlFile.text;
		}
		else
		{
			Debug.Log("HTML file missing! Please set one up in the inspector.");
			return;
		}
		
    }
	
	// Update is called once per frame
	void Update()
	{
		// Update the UI:
		UI.Update();
	}
	
	void OnGUI()
	{
		// Handle input for the UI:
		UI.HandleInput();
	}

}
