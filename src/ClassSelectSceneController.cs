/*
 * Runs a class-pick screen in two input states. In SelectClass, left and right move a highlight
 * through classOptions with wrap-around, and confirm copies the highlighted class and sprite into
 * the next empty ChosenHero slot. Once every slot is filled it switches to Confirm, where up and
 * down move between confirmOptions. Cancel clears the slots and restarts selection, and Start
 * sends the first three chosen classes to the status service and loads levelToLoad. currentIndex
 * is shared by both states and is reset to 0 when each state starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClassSelectSceneController : MonoBehaviour
{
    /// <summary>
    /// Inspector entry that pairs a hero class with the sprite copied into a slot, the animator
    /// that is switched between idle and highlight, and the arrow position.
    /// </summary>
    [System.Serializable]
    public class ClassOption
    {
        public HeroClass heroClass;
        public Vector3 selectArrowPosition;
        public SpriteAnimator animator;
        public Sprite classSprite;
    }

    [System.Serializable]
    public class ConfirmOption
    {
        public ConfirmOptionType optionType;
        public Vector3 selectArrowPosition;
    }

    /// <summary>
    /// One slot that shows and stores a picked class; slots are filled in list order.
    /// </summary>
    [System.Serializable]
    public class ChosenHero
    {
        public SpriteRenderer sprite;
        public Sprite emptySprite;

        private HeroClass heroClass;

        public void SetSprite(Sprite newSprite)
        {
            sprite.sprite = newSprite;
        }

        public void SetHeroClass(HeroClass newClass)
        {
            heroClass = newClass;
        }

        /// <summary>
        /// Called on every slot before selection starts and again on Cancel, so a slot reads as
        /// HeroClass.None until it is picked again.
        /// </summary>
        public void Reset()
        {
            sprite.sprite = emptySprite;
            heroClass = HeroClass.None;
        }

        public HeroClass GetHeroClass()
        {
            return heroClass;
        }
    }



    public enum State
    {
        Idle,
        SelectClass,
        Confirm,
        Complete
    }

    public enum ConfirmOptionType
    {
        None,
        Cancel,
        Start
    }



    [Header("Inputs")]
    public string inputUp;
    public string inputDown;
    public string inputLeft;
    public string inputRight;
    public string inputConfirm;

    [Header("Select Class Animations")]
    public SpriteRenderer classSelectionArrow;
    public ObjectBounce classSelectionArrowBouncer;
    public SpriteRenderer confirmSelectionArrow;
    public ObjectBounce confirmSelectionArrowBouncer;    
    public string idleAnimationName;
    public string highlightAnimationName;

    [Header("Audio")]
    public AudioClip selectSfx;
    public AudioClip highlightSfx;
    public AudioClip finalConfirmSfx;
    public AudioClip cancelSfx;

    [Header("Class Options")]
    public List<ClassOption> classOptions;
    public List<ConfirmOption> confirmOptions;
    public List<ChosenHero> chosenHeroes;

    

    private State state;
    /// <summary>
    /// Indexes classOptions in SelectClass and confirmOptions in Confirm, which is why each mode
    /// resets it on entry.
    /// </summary>
    private int currentIndex;
    private IInputService input;
    /// <summary>
    /// Slot to fill next, equal to the number of classes picked so far.
    /// </summary>
    private int nextChoiceIndex;   
    public LevelName levelToLoad;







    private void Start()
    {
        ResetSelectedClasses();
        StartClassSelectMode();

        input = ServiceLocator.Input;
    }

    // Handle input for the current state
    public void Update()
    {
        // Idle and Complete have no case, so input is ignored in them; once Start is chosen the
        // screen stops reacting.
        switch(state)
        {
            case State.SelectClass:
                UpdateSelectClass();
                break;

            case State.Confirm:
                UpdateConfirm();
                break;
        }    
    }

    private void UpdateSelectClass()
    {
        // The else-if chain lets only one button act per frame, with right checked first.
        if(input.GetButtonDown(inputRight))
        {
            HighlightClassOption(currentIndex + 1);
        }
        else if(input.GetButtonDown(inputLeft))
        {
            HighlightClassOption(currentIndex - 1);           
        }
        else if(input.GetButtonDown(inputConfirm))
        {
            SelectClassOption(currentIndex);
        }
    }

    private void UpdateConfirm()
    {
         if(input.GetButtonDown(inputDown))
        {
            HighlightConfirmOption(currentIndex + 1);
        }
        else if(input.GetButtonDown(inputUp))
        {
            HighlightConfirmOption(currentIndex - 1);           
        }
        else if(input.GetButtonDown(inputConfirm))
        {
            SelectConfirmOption(currentIndex);
        }
    }

    #region Select Class Mode
    private void StartClassSelectMode()
    {
        state = State.SelectClass;
        classSelectionArrow.enabled = true;
        confirmSelectionArrow.enabled = false;

        currentIndex = 0;
        // With currentIndex already 0, this sets option 0 back to idle and then highlights it, and
        // it also plays the highlight sound.
        HighlightClassOption(0);
    }

    private void ResetSelectedClasses()
    {
        foreach(ChosenHero hero in chosenHeroes)
        {
            hero.Reset();
        }

        nextChoiceIndex = 0;
    }

    /// <summary>
    /// Wrapping covers a single step out of range. For example, with 4 options, index 4 becomes 0
    /// and -1 becomes 3.
    /// </summary>
    private void HighlightClassOption(int newIndex)
    {
        // Can only highlight in select mode
        if(state != State.SelectClass)
        {
            return;
        }
        
        // Wrap around end of list
        if(newIndex >= classOptions.Count)
        {
            newIndex = 0;
        }
        // Wrap around to back of list
        else if(newIndex < 0)
        {
            newIndex = classOptions.Count - 1;
        }   

        // Reset the old sprite
        classOptions[currentIndex].animator.Play(idleAnimationName);

        // Play highlight sfx
        ServiceLocator.Sound.PlayOneShot(highlightSfx);

        // Highlight the correct sprite
        currentIndex = newIndex;
        classOptions[currentIndex].animator.Play(highlightAnimationName);        

        classSelectionArrowBouncer.StartAtNewPosition(classOptions[currentIndex].selectArrowPosition);
    }

    /// <summary>
    /// The guard on nextChoiceIndex makes extra confirms do nothing once every slot is filled.
    /// </summary>
    private void SelectClassOption(int index)
    {
        // Do nothing if not in class select mode or invalid choice
        if(state != State.SelectClass ||
           index < 0 ||
           index >= classOptions.Count ||
           nextChoiceIndex < 0 ||
           nextChoiceIndex >= chosenHeroes.Count)
        {
            return;
        }

        ServiceLocator.Sound.PlayOneShot(selectSfx);

        // Set the current class at the nextCHoiceIndex
        chosenHeroes[nextChoiceIndex].SetSprite(classOptions[currentIndex].classSprite);
        chosenHeroes[nextChoiceIndex].SetHeroClass(classOptions[currentIndex].heroClass);
        // For example, with three slots, the third pick raises this to 3, which equals Count and
        // starts Confirm mode.
        nextChoiceIndex++;

        // If we've chosen three classes, go to confirm
        if(nextChoiceIndex >= chosenHeroes.Count)
        {   
            // Stop highlight animation
            classOptions[currentIndex].animator.Play(idleAnimationName);
            StartConfirmMode();

            return;
        }
    }
    #endregion Select Class Mode
    #region Confirm Mode
    private void StartConfirmMode()
    {
        state = State.Confirm;
        classSelectionArrow.enabled = false;
        confirmSelectionArrow.enabled = true;

        currentIndex = 0;
        // Starts the highlight on the second confirm entry; with only one entry, index 1 wraps to
        // 0.
        HighlightConfirmOption(1);
    }

    private void HighlightConfirmOption(int newIndex)
    {
        // Do nothing if not in confirm mode
        if(state != State.Confirm)
        {
            return;
        }

        // Wrap around end of list
        if(newIndex >= confirmOptions.Count)
        {
            newIndex = 0;
        }
        // Wrap around to back of list
        else if(newIndex < 0)
        {
            newIndex = confirmOptions.Count - 1;
        }

        // Highlight the correct sprite
        currentIndex = newIndex;        

        // Play highlight sfx
        ServiceLocator.Sound.PlayOneShot(highlightSfx);

        // Move the confirm arrow
        confirmSelectionArrowBouncer.StartAtNewPosition(confirmOptions[currentIndex].selectArrowPosition);
    }

    private void SelectConfirmOption(int index)
    {
        // Do nothing if not in confirm mode or invalid choice
        if(state != State.Confirm ||
           index < 0 ||
           index >= confirmOptions.Count)
        {
            return;
        }

        // Choose between cancel and start
        ConfirmOptionType selectedOption = confirmOptions[currentIndex].optionType;

        switch(selectedOption)
        {
            case ConfirmOptionType.Cancel:
                // Cancel clears every slot, resets nextChoiceIndex to 0 and returns to selection
                // at option 0.
                ServiceLocator.Sound.PlayOneShot(cancelSfx);
                ResetSelectedClasses();
                StartClassSelectMode();

                break;
            
            case ConfirmOptionType.Start:
                ServiceLocator.Sound.PlayOneShot(finalConfirmSfx);
                // Setting Complete first means Update ignores any further input while the level
                // loads.
                state = State.Complete;
                
                // There's a better way to get and set the hero class than this!
                ServiceLocator.Status.SetPlayerStatusManuallyByClass(chosenHeroes[0].GetHeroClass(),
                                                                    chosenHeroes[1].GetHeroClass(),
                                                                    chosenHeroes[2].GetHeroClass(),
                                                                    0);

                // The status call above reads slots 0, 1 and 2, so chosenHeroes must hold at least
                // three entries or that indexing throws before this load runs.
                ServiceLocator.Level.LoadLevel(levelToLoad);
                break;
            
        }        
    }
    #endregion Confirm Mode
}
