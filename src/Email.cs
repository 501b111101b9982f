/// <summary>
/// One mail in a player's inbox. The *Lang arrays hold a copy of each text per language slot and
/// are allocated here, since Emails only fills them. eActionProduction is -1 for mails that are not
/// about a production.
/// </summary>
[System.Serializable]
public class Email {
	public int eId;
	public int eDay;
	public int eHour;
	public int eMinute;
	public int eSenderId;
	public int eSenderType;
	public int eActionAwardDay;
	public int eActionProduction = -1;
	public int eActionType;
	public int eAnswerEvent;

	public bool eOpened;
	public bool eSent;
	public bool eDeleted;
	public bool eQuest;
	public bool eIsEvent;
	public bool eIsAwardNotification;
	public bool eIsWorkingEnd;
	public bool eResumeProduction;
	public bool eAction;
	public bool eActionAnswered;
	public bool eActionAnswerValue;
	public bool eActionAward;
	public bool eActionEvent;

	public string eSender;
	public string eSubject;
	public string eBody;
	public string eAnswerYes;
	public string eAnswerNo;
	public string eQuestTxt;
	public string eQuestRewardTxt;
	public string eProd1Txt;
	public string eProd2Txt;
	public string eProd1ScoreTxt;
	public string eProd2ScoreTxt;
	public string eProdRating;

	public string[] eSenderLang = new string[10];
	public string[] eSubjectLang = new string[10];
	public string[] eBodyLang = new string[10];
	public string[] eQuestTxtLang = new string[10];
	public string[] eQuestRewardTxtLang = new string[10];
	public string[] eProd1TxtLang = new string[10];
	public string[] eProd2TxtLang = new string[10];
	public string[] eProd1ScoreTxtLang = new string[10];
	public string[] eProd2ScoreTxtLang = new string[10];
}
