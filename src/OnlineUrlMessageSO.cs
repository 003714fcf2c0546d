/*
 * Message asset whose body is simply its url string.
 */
using UnityEngine;

public class OnlineUrlMessageSO : OnlineMessagesSO
{
    public string url;

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public override string GenerateJson()
    {
        return this.url;
	}
}
