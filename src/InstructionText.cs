/*
 * Shows one level's instruction lines with a typewriter effect and reveals a sibling "Play" button
 * once each line is fully typed. The level number is parsed from the active scene's name after its
 * first five characters, so a scene named "level3" selects level 3. Start types the first line.
 * Each later re-enable of this object advances to the next line, if the level has one. Instruction
 * is the lookup table that both paths use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InstructionText : MonoBehaviour
{
    /// <summary>
    /// Seconds between letters, so a 40-character line takes 40 × 0.2 = 8 seconds before the Play
    /// button appears.
    /// </summary>
    public float letterPause = 0.2f;
    public AudioSource typeSound;
    string message;
    Text textComp;
    int currentInstruction;
    public string[] currentLevelInstructions;
    /// <summary>
    /// Stays false until Start has run, so the OnEnable call that comes before Start does nothing.
    /// </summary>
    bool StartCalled;
    GameObject InstructionPlayButton;

    private void OnEnable()
    {
        if (StartCalled == true)
        {
            // Example: level 1 has two lines. Start shows index 0, the next enable shows index 1,
            // and later enables fail this test and leave the text and button as they are.
            if (currentInstruction + 1 < currentLevelTotalInstruction())
            {
                currentInstruction = currentInstruction + 1;
                this.gameObject.GetComponent<Text>().text = currentLevelInstructions[currentInstruction];
                typeSound = GetComponent<AudioSource>();
                textComp = GetComponent<Text>();
                message = textComp.text;
                textComp.text = string.Empty;

                // Hides Play again so it only reappears once the new line has finished typing.
                InstructionPlayButton.SetActive(false);
                StartCoroutine(TypeText());
                StartCalled = true;
            }
        }
    }

    void Start()
    {
        // Expects a sibling named "Play" under the same parent.
        InstructionPlayButton = transform.parent.FindChild("Play").gameObject;
        InstructionPlayButton.SetActive(false);

        // Substring(5) with int.Parse throws for scene names that are shorter than five characters
        // or not numeric past that point.
        currentLevelInstructions = Instruction(int.Parse(SceneManager.GetActiveScene().name.Substring(5)));

        currentInstruction = 0;
        this.gameObject.GetComponent<Text>().text = currentLevelInstructions[currentInstruction];

        typeSound = GetComponent<AudioSource>();
        textComp = GetComponent<Text>();
        message = textComp.text;
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
        StartCalled = true;

    }

    public int currentLevelTotalInstruction()
    {
        // Also reassigns currentLevelInstructions as a side effect, rebuilding it from the scene
        // name.
        currentLevelInstructions = Instruction(int.Parse(SceneManager.GetActiveScene().name.Substring(5)));
        return currentLevelInstructions.Length;
    }

    IEnumerator TypeText()
    {
        // Appends one character per wait and plays the type sound for each character, spaces
        // included.
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            typeSound.Play();
            yield return new WaitForSeconds(letterPause);
            
        }
        InstructionPlayButton.SetActive(true);
    }

    /// <summary>
    /// Levels 1–5 and 6–10 are two parallel sets that LevelSelection picks between. Any other
    /// number falls through to a single "no more levels" line.
    /// </summary>
    string[] Instruction (int Level)
    {
        if(Level == 1)
        {
            return new string[] { "Enter the Museum, disguise as a guard so that you are not able to get detected!", "Don’t get in enemy’s sight, you’ll get detected." };
        }
        if (Level == 2)
        {
            return new string[] { "Kill 3 Stars guard and wear his dress then steal card of special security guard to enter restricted area of museum." };
        }
        if (Level == 3)
        {
            return new string[] { "Go to the corridor 3, save yourself of being caught by camera in corridor 2 and kill special security guards of corridor 3."};
        }
        if (Level == 4)
        {
            return new string[] { "Pass the corridor 4 and save yourself of being caught by laser lights."};
        }
        if (Level == 5)
        {
            return new string[] { "Steal the crown and leave the museum."};
        }
        /// Second Person
        if (Level == 6)
        {
            return new string[] { "Enter the Museum, disguise as a guard so that you are not able to get detected!", "Don’t get in enemy’s sight, you’ll get detected." };
        }
        if (Level == 7)
        {
            return new string[] { "Kill 3 Stars guard and wear his dress then kill special security guard and get security card to enter restricted area of museum." };
        }
        if (Level == 8)
        {
            return new string[] { "Go to the security room to disable some security. Don't get caught by security camera."};
        }
        if (Level == 9)
        {
            return new string[] { "Pass the corridor 4 and save yourself of being caught by laser lights."};
        }
        if (Level == 10)
        {
            return new string[] { "Steal the crown and leave the museum."};
        }
        return new string[] { "No more Levels are available"};
    }
}
