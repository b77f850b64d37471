/*
 * Resets one tutorial group on the server and removes the matching local progress. Req passes an
 * extra true argument to getWebFormat. Ack logs and returns on a non-success result. Otherwise it
 * checks the group id in the reply: group 507 clears all tutorials and scenarios, and any other
 * group removes just that one tutorial.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TutorialResetParamInput : WWWParamInput
{
	/// <summary>
	/// The group to reset; the caller sets it before Req.
	/// </summary>
	public int _tutorialGroup;
	
	public TutorialResetParamInput()
	{
	}
}

public class TutorialResetParamOutput : WWWParamOutput
{
	public int _tutorialGroup;
	
	public TutorialResetParamOutput()
	{
	}
}

public class WWWTutorialReset : WWWData 
{
	protected string _baseURL = "test/tutorialReset/";
	
	public TutorialResetParamInput _inputParam = new TutorialResetParamInput();
	public TutorialResetParamOutput _outputParam = new TutorialResetParamOutput();
	
	
	public WWWTutorialReset()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ), true);
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TutorialResetParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// The branch uses the group echoed back in the output, not the input value. Both are the
		// same field name on different objects.
		if(_outputParam._tutorialGroup == 507)
		{
			Global.Instance.GetInventory().ClearTutorial();
			Global.Instance.GetInventory().ClearScenario();
		}
		else
		{
		  	// For example, a reply with group 12 calls RemoveTutorial(12) and leaves the scenarios
		  	// in place.
		  	Global.Instance.GetInventory().RemoveTutorial(_outputParam._tutorialGroup);
		}
		return _outputParam;
	}
}
