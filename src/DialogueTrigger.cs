/*
 * Lets an NPC start its dialogue only when that dialogue is the one the DialogueManager says is
 * due. Player calls StartConversation, which compares this trigger's Conversation with the
 * manager's. On a match, TriggerDialogue builds the line list and passes it to StartDialogue. Only
 * YearsAgo37 has lines here; other values pass the check but start nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{

    public DialogueManager dm;
    public Conversation Conversation;

    private void OnEnable()
    {

    }

    void Start()
    {
        // Found at Start; ToggleEnable guards against it being missing.
        dm = FindObjectOfType<DialogueManager>();
    }

    void Update()
    {

    }
    private void TriggerDialogue()
    {

        // Any conversation other than YearsAgo37 falls through with no dialogue.
        switch (Conversation)
        {
            case Conversation.YearsAgo37:
                YearsAgo37();
                break;
        }
    }

    public void StartConversation()
    {

        // Because StartDialogue advances the due conversation, a second interaction with the same
        // NPC no longer matches.
        if (dm.Conversation == Conversation)
        {
            TriggerDialogue();
        }
    }

    void YearsAgo37()
    {
        // Lines play in the order added, one every few seconds via DialogueManager's Wait chain.
        List<SubDialogue> sentences = new List<SubDialogue>();

        sentences.Add(new SubDialogue(Speaker.Grandfather, "Hello Brian, welcome to our humble home! It is a pleasure to meet you, young man. Please, let me introduce you to my daughter. Frankie, do not be shy, introduce yourself."));
        sentences.Add(new SubDialogue(Speaker.Mother, "I am not SHY! Umpf… Anyway, hello, my name is Frankie, nice to meet you"));
        sentences.Add(new SubDialogue(Speaker.Father, "Hello, I am Brian..."));
        sentences.Add(new SubDialogue(Speaker.Grandfather, "Ah ah ah, it is nice to see you two getting along already! You see Frankie, Brian’s parents travel a lot for work and they cannot keep on taking Brian with them everytime: kids need stability! For this reason, Brian will live with us from now on. I am sure you are going to be great friends very soon."));
        sentences.Add(new SubDialogue(Speaker.Grandmother, "My dear, please, do not stress the children further. Instead, Frankie, why don’t you go show Brian the rest of the house? You know Brian that we have a very nice garden? You two should go out and explore it before it gets dark, I am sure you will like it."));
        sentences.Add(new SubDialogue(Speaker.Mother, "Yeah!"));
        sentences.Add(new SubDialogue(Speaker.NONE, "The two children then go to the right exit and leave the scenario."));
        sentences.Add(new SubDialogue(Speaker.Grandmother, "I don’t know my dear, are we sure about this?"));
        sentences.Add(new SubDialogue(Speaker.Grandfather, "...We talked about it. This is for the sake of ours and of Brian’s family too. And you will see, if we keep them together like this, I am sure that everything will be fine."));
                
        Dialogue dialogue = new Dialogue(sentences);
        dm.StartDialogue(dialogue);
    }
    
    //Enables or disables this dialogue trigger based on the current dialogue
    public void ToggleEnable()
    {
        if (!dm)
        {
            print("No dialogue manager " + transform.name);
            return;
        }
        // Called by RoomController.SetChildren for active children. This flag governs Unity
        // callbacks only, so Player can still call StartConversation on a disabled trigger.
        enabled = dm.Conversation == Conversation;
    }
}
