/*
 * Plays dialogue one line at a time on a UI panel. A Dialogue is an ordered list of SubDialogue
 * lines, each pairing a Speaker with its text. StartDialogue queues the lines and shows the first
 * one. Each shown line starts a Wait coroutine that shows the next line after a delay, and the
 * panel hides once the queue is empty. The manager also tracks which conversation in a fixed order
 * is due; each accepted dialogue advances it. StartIntro additionally pauses time so the intro
 * stays up until dismissed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Dialogue
{
    public List<SubDialogue> subDialogues;
    public Dialogue(List<SubDialogue> subDialogues)
    {
        this.subDialogues = subDialogues;
    }
}

public class SubDialogue
{
    public Speaker speaker { get; private set; }
    public string text { get; private  set; }

    public SubDialogue(Speaker speaker, string text)
    {
        this.speaker = speaker;
        this.text = text;
    }
}

public class DialogueManager : MonoBehaviour
{
    /// <summary>
    /// Filled by StartDialogue and drained by DisplayNextSentence; it is created in Start, so it
    /// exists only after Start has run.
    /// </summary>
    private Queue<SubDialogue> _sentences;
    public GameObject dialoguePanel;
    public Text dialogueText;
    public Image dialogueImageOther;
    public Image dialogueImagePlayer;
    public Conversation Conversation
    {
        // Index into the fixed conversation order; once the last conversation has started, none is
        // due.
        get { return currentConversation < _conversations.Length ? _conversations[currentConversation] : Conversation.NONE; }
        private set { _conversations[currentConversation] = value; }
    }

    public static DialogueManager Instance { get; private set; }
    /// <summary>
    /// Fixed play order read by the Conversation getter. After two accepted dialogues the index is
    /// 2 and YearsAgo20_1 is due; after three, NONE is due.
    /// </summary>
    [SerializeField] readonly private Conversation[] _conversations = {Conversation.YearsAgo37, Conversation.YearsAgo24, Conversation.YearsAgo20_1};

    private int currentConversation;

    /// <summary>
    /// WaitForSeconds uses scaled time, so while timeScale is 0 the next line never appears.
    /// </summary>
    private int secondsBetweenDialogue = 4;
    private Sprite spriteChild, spriteMother, spriteFather, spriteGrandMother, spriteGrandFather, spriteGardner;
    
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            return;
        }
        Destroy(this);
    }

    private void Start()
    {
        spriteChild = loadFromResource("child");
        spriteMother = loadFromResource("mother");
        spriteFather = loadFromResource("father");
        spriteGrandFather = loadFromResource("grandfather");
        spriteGrandMother = loadFromResource("grandmother");
        spriteGardner = loadFromResource("gardner");

        _sentences = new Queue<SubDialogue>();
        dialogueImagePlayer.sprite = spriteChild;
        dialoguePanel.SetActive(false);
    }

    private void Update()
    {
        // Only unpauses: the key does nothing while time is running, so it serves to dismiss the
        // intro shown by StartIntro, with its pending and queued lines.
        if(Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.B) ||  Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            if (Time.timeScale == 0)
            {
                dialoguePanel.SetActive(false);
                StopAllCoroutines();
                _sentences.Clear();
                playPauseScene();
            }
        }   
    }

    public void StartDialogue(Dialogue dialogue)
    {
        // A dialogue offered while the panel is showing is dropped entirely, and the conversation
        // index does not advance.
        if (dialoguePanel.activeSelf) return;
        
        foreach (SubDialogue sentence in dialogue.subDialogues)
        {
            _sentences.Enqueue(sentence);
        }

        if (!dialoguePanel.activeSelf)
        {
            DisplayNextSentence();
        }

        // Advances once per accepted dialogue, whichever conversation it was, so DialogueTrigger's
        // equality check plays each conversation once, in order.
        currentConversation++;
    }

    public void DisplayNextSentence()
    {
        // The panel is shown before the empty check; on an empty queue EndDialogue hides it again.
        dialoguePanel.SetActive(true);
        if (_sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        SubDialogue sentence = _sentences.Dequeue();
        dialogueText.text = sentence.text;
        
        // FatherYoung and MotherYoung have no case, so their lines keep whichever portraits were
        // last shown.
        switch (sentence.speaker)
        {
            case Speaker.Child:
                applyPlayerImage();
                break;
            case Speaker.Mother:
                applyMateImage(spriteMother);
                break;
            case Speaker.Father:
                applyMateImage(spriteFather);
                break;
            case Speaker.Grandfather:
                applyMateImage(spriteGrandFather);
                break;
            case Speaker.Grandmother:
                applyMateImage(spriteGrandMother);
                break;
            case Speaker.Gardner:
                applyMateImage(spriteGardner);
                break;
            case Speaker.NONE:
                applyNoneImage();
                break;
        }
        // Each line schedules the next, so the chain runs until the queue is empty or
        // StopAllCoroutines breaks it.
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(secondsBetweenDialogue);
        DisplayNextSentence();
    }

    void EndDialogue()
    {
        dialoguePanel.SetActive(false);
    }

    private void applyMateImage(Sprite mateSprite)
    {
        dialogueImageOther.sprite = mateSprite;
        dialogueImageOther.enabled = true;
        dialogueImagePlayer.enabled = false;
    }

    private void applyPlayerImage()
    {
        dialogueImagePlayer.enabled = true;
        dialogueImageOther.enabled = false;
    }

    private void applyNoneImage()
    {
        dialogueImageOther.enabled = dialogueImagePlayer.enabled = false;
    }

    //this method sets the timeScale to 0 and back
    public void playPauseScene()
    {
        // Toggles between 0 and 1; any other scale becomes 0.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
    }

    public void StartIntro(Dialogue dialogue)
    {
        if (_sentences.Count > 0)
        {
            _sentences.Clear();
        }
        StartDialogue(dialogue);
        // Pausing after starting means the first line appears and the rest wait; dismissing the
        // intro drops them.
        playPauseScene();
    }

    private Sprite loadFromResource(string nameofFile)
    {
        // Loads from a Resources folder path Sprites/Portraits/<name>. A missing sprite falls back
        // to "bravo", and because the recursion stops at that name, a missing fallback returns
        // null instead of looping.
        var sprite = Resources.Load<Sprite>("Sprites/Portraits/" + nameofFile);
        if (sprite == null)
        {
            if (nameofFile != "bravo")
            {
                print("Sprite missing! " + nameofFile);
                return loadFromResource("bravo");
            }
        }

        return sprite;

        
    }
}
