/*
 * Chat screen that fills the friend list with 100 copies of its prefab at Start. Sending copies
 * the input into the received text, spawns one own-message object and clears the input.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PrvtChattingController : MonoBehaviour {

    public TextMeshProUGUI inputText;
    public TextMeshProUGUI rcvText;

    public GameObject friendListPrefab;
    public GameObject ownMessage;

    public Button sendButton;

    public RectTransform friendListHolder;
    public RectTransform ownMessageHolder;

   
    private void Start()
    {

	for (int i = 0; i < 100; i++) {

	    GameObject createList = GameObject.Instantiate(friendListPrefab, friendListHolder.transform);
	}

	sendButton.onClick.AddListener(() => {
	    rcvText.gameObject.SetActive(true);
	    rcvText.text = inputText.text;
	    
	    GameObject createMsg = GameObject.Instantiate(ownMessage, ownMessageHolder.transform);

            inputText.text = null;
	});
    }

    void Update()
    {
        
    }

    
}
