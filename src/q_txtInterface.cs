using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class txt_Text
{
	// 텍스트는 최대 다섯줄까지 나오는 것을 확인하였습니다.
    public string text = string.Empty;// 표시하고자 하는 문자열
    public float fontSize = 12;// 폰트 사이즈
    /// <summary>
    /// The default of 1 means right-aligned, while the default of 1 for alignmentY means top.
    /// </summary>
    public int alignmentX = 1;// 좌측(-1), 가운데(0), 우측(1)
	public int alignmentY = 1;// 위(1), 가운데(0), 아래(-1)
    public float spacing = 0.0f;// 폰트의 자간을 조정합니다.
    public float leading = 0.0f;// 폰트의 행간을 조정합니다.
    public Vector2 textOffSet = new Vector2(0, 0);// 텍스트가 박스 중앙에 위치하지 않고 치우쳐져 있을 경우 조정합니다.
    public bool wordWrap = true;// false일 경우 \n을 제외하고 텍스트 상자의 크기만큼 글이 늘어날 수 있습니다.
    /// <summary>
    /// This defaults to zero on every axis.
    /// </summary>
    public Vector3 textScale = new Vector3(0, 0, 0);// 문장이 지나치게 작지 않을 경우.	
}

[System.Serializable]
public class txt_Button : txt_Text// 5줄 텍스트를 위함(6줄 이상일 시, 추가 설정 필요)
{
    public int template = 250;// 버튼 템플릿 번호
    public Vector3 buttonScale = new Vector3(1, 1, 1);// 0이면 디자이너 설정에 맞추어 스케일됨
}

[System.Serializable]
public class txt_Message : txt_Text// 4줄 텍스트
{
    public Vector2 offSet = new Vector2(1, 1);				// 템플릿2의 검은 박스 위치조절 기능(오류 방지)
    public float height = 0.6f;                   			// 높이값 조절
    public Vector3 scale = new Vector3(1, 1, 1);// 0이면 디자이너 설정에 맞추어 스케일됨
    public bool fadeinText;	// 페이드인 조건
}

[System.Serializable]
public class txt_Tutorial : txt_Text// 3줄 텍스트
{
    /// <summary>
    /// s_StoryDialog reads this. Its layout arrays hold five entries.
    /// </summary>
    public int template = 2;// 말풍선 템플릿 번호: 0.착한용 1.나쁜용 2.중립용
    public Vector2 offSet = new Vector2(1, 1);// 템플릿0,1에서의 말풍선꼬리 조정 기능
    public Vector3 scale = new Vector3(1, 1, 1);// 0이면 디자이너 설정에 맞추어 스케일됨
}

[System.Serializable]
public class txt_Credit
{
    public string title = string.Empty;
    /// <summary>
    /// There is no initializer, so it is null for instances built in code.
    /// </summary>
    public List<string> names;
}
