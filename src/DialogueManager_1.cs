/*
 * Each time the object is enabled, types the first sentence letter by letter, then hides the text
 * object 3 s after typing ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager_1 : MonoBehaviour
{
    public Text dialogueText;
    private float typingSpeed = 0.05f;
    public string[] sentences;

    public int index;
    private bool isTyping;

    void OnEnable()
    {
        StartDialogue();
    }



    public void StartDialogue()
    {
        index = 0;
        StartCoroutine(TypeSentence(sentences[index]));
    }

    public void NextSentence()
    {
        if (isTyping)
        {
            // Finishing early cancels the coroutine along with its 3-second hide, so the full
            // sentence stays visible.
            StopAllCoroutines();
            isTyping = false;
            dialogueText.text = sentences[index];
        }
        else
        {
            // Only the index moves; no new sentence is typed here.
            index++;
        }
    }

    public void EndDialogue()
    {
        Debug.Log("End of dialogue");
    }
    IEnumerator TypeSentence(string sentence)
    {   
        isTyping = true;
        dialogueText.text = "";
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }
        isTyping = false;
        yield return new WaitForSeconds(3f);
        dialogueText.gameObject.SetActive(false);
    }
}
