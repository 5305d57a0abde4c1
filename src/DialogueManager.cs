/*
 * Types a list of sentences into a Text at one letter every 0.05 s, starting over from the first
 * sentence each time the object is enabled. When a sentence finishes, the typing coroutine waits 2
 * s and calls NextSentence itself, except after the last sentence. NextSentence can also be called
 * from outside to finish a sentence or move on early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public Text dialogueText;
    private float typingSpeed = 0.05f;
    public string[] sentences;
    public EnemySpawner_2 enemySpawner;
    public Text timerText;

    public int index;
    private bool isTyping;
    public Level_1Manager level1_Manager;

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
            // Stopping the typing coroutine and writing the whole sentence finishes it at once
            // without advancing the index.
            StopAllCoroutines();
            isTyping = false;
            dialogueText.text = sentences[index];
        }
        else
        {
            // A sentence that finished typing on its own still has its auto-advance pending.
            StopAllCoroutines();
            index++;
            if (index < sentences.Length)
            {
                StartCoroutine(TypeSentence(sentences[index]));

                // At index 4, the fifth sentence starts typing, the enemy spawner object is
                // switched on, and EndDialogue hides the text object.
                if (index == 4)
                {
                    if (enemySpawner != null)
                        enemySpawner.gameObject.SetActive(true);
                    EndDialogue();
                }
            }
            else
            {
                EndDialogue();
            }
        }
    }

    public void EndDialogue()
    {
        Debug.Log("End of dialogue");
        // Disable the dialogue text
        dialogueText.gameObject.SetActive(false);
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

        // The last sentence stays on screen with no auto-advance.
        if (index < sentences.Length - 1)
        {
            yield return new WaitForSeconds(2f);
            NextSentence();
        }
    }
}
