/*
 * Drives the menu-side tutorial by reading the player's tutorial and stage progress from
 * GameRunningData.userInfo and then either highlighting the next button through UIMenu_Tutorial or
 * starting a step through GameTutorialManager. The two progress values are cached in fields.
 * IsBeginningMenuTutorial and Tutorial_AtSubstageBtn refresh both of them, while
 * Tutorial_AtEquipBtn and Tutorial_AtLotterySureBtn refresh only the tutorial value.
 * Tutorial_AtChapterBtn, Tutorial_EndLottery and the first check of Tutorial_AtLotteryBtn read the
 * cached fields without refreshing them, so a refreshing method must have run first. Each handler
 * picks one action from the progress values, or does nothing when no case matches.
 */
using UnityEngine;

public class MenuTutorialLogic : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static MenuTutorialLogic singleton = null;
    /// <summary>
    /// Cached copies of the userInfo progress values; they stay stale until a method that re-reads
    /// userInfo runs.
    /// </summary>
    private int tutorialProgress;
    private int stageProgress;
    
    private void Awake()
    {
        singleton = this;
    }
    
    public void IsBeginningMenuTutorial()
    {   
        // Refreshes both cached fields, then picks at most one action. Combined stage-and-tutorial
        // cases are tested before the stage-only case of the same stage, so stage 2 with tutorial
        // 6 introduces friend value instead of brightening the first chapter. Negative tutorial
        // progress, or a stage outside 1 to 5, does nothing.
        tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        stageProgress = GameRunningData.m_pIns.userInfo.stageProgress;
        if (tutorialProgress >= 0)
        {
            if (stageProgress == 1)
            {       
                UIMenu_Tutorial.singleton.Battle_BrightFirstChapterBtn();
            }
            else if(stageProgress == 2 && tutorialProgress == 6)
            {                     
                GameTutorialManager.singleton.IntroduceFriendValue();
            }
            else if(stageProgress == 2 && tutorialProgress == 7)
            {                          
                UIMenu_Tutorial.singleton.BrightEquipBtn();
            }
            else if(stageProgress == 2)
            {                     
                UIMenu_Tutorial.singleton.Battle_BrightFirstChapterBtn();
            }
            else if(stageProgress == 3)
            {                     
                // Stage 3 starts the friend-assist introduction and brightens the first chapter
                // button, in that order.
                GameTutorialManager.singleton.IntroduceFriendAssit();
                UIMenu_Tutorial.singleton.Battle_BrightFirstChapterBtn();
            }
            else if(stageProgress == 4 && tutorialProgress == 12)
            {                     
                // Stage 4 always grants the stage-four gold. Tutorial 12 then starts the
                // strengthen tutorial; any other value brightens the second chapter.
                GameTutorialManager.singleton.GiveGold_FourStage();
                GameTutorialManager.singleton.BeginTutorial_Strength();
            }
            else if(stageProgress == 4)
            {                     
                GameTutorialManager.singleton.GiveGold_FourStage();
                UIMenu_Tutorial.singleton.Battle_BrightSecondChapterBtn();
            }
            else if(stageProgress == 5)
            {                     
                GameTutorialManager.singleton.IntroduceGemLottery();
                UIMenu_Tutorial.singleton.Lottery_BrightGashaponBtn();
            }
        }
    }
    
    public bool IsBeginningWeaponSkillTutorial()
    {
        // True only when tutorial progress equals the skill-upgrade teach node exactly and the
        // level has reached the unlock level; progress past the node returns false. Reads userInfo
        // directly and leaves the cached fields untouched.
        int userLvl = GameRunningData.m_pIns.userInfo.level;
        int turorProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        
        if(turorProgress == GameConstant.Tutorial_UpgradeSkill_BeginningTeachNode
           && userLvl >= GameConstant.UnlockLevel_UpgradeSkill)
        {
            return true;
        }
        
        return false;
    }
    
    public void StartingFirstSkillStep()
    {
        // Unlocks skill upgrading, then brightens the equip button and restores the bottom
        // buttons.
        GameTutorialManager.singleton.UnlockUpgradeSkill();    
        UIMenu_Tutorial.singleton.BrightEquipBtn();
        UIMenu_Tutorial.singleton.RestoreBottomBtns();
    }
    
    public bool IsBeginningEvolutionTutorial()
    {
        // Same test as IsBeginningWeaponSkillTutorial, made against the evolution node and its
        // unlock level.
        int userLvl = GameRunningData.m_pIns.userInfo.level;
        int turorProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        
        if(turorProgress == GameConstant.Tutorial_Evolution_BeginningTeachNode
           && userLvl >= GameConstant.UnlockLevel_Evolution)
        {
            return true;
        }
        
        return false;
    }  
    
    public void StartingFirstEvolutionStep()
    {
        GameTutorialManager.singleton.UnlockEvolution_Get();    
        UIMenu_Tutorial.singleton.BrightEquipBtn();
        UIMenu_Tutorial.singleton.RestoreBottomBtns();
    }
    
    public void Tutorial_AtChapterBtn()
    {
        // Uses only the cached fields, so it reflects the last refresh. Stages 1 to 4 each
        // brighten their own stage entry; stage 5 or higher does nothing.
        if (tutorialProgress >= 0)
        {
            if (stageProgress == 1)
            {
                UIMenu_Tutorial.singleton.Battle_BrightFirstStage();
            }
            else if (stageProgress == 2)
            {
                UIMenu_Tutorial.singleton.Battle_BrightSecondStage();
            }
            else if (stageProgress == 3)
            {
                UIMenu_Tutorial.singleton.Battle_BrightThirdStage();
            }
            else if (stageProgress == 4)
            {
                UIMenu_Tutorial.singleton.Battle_BrightFouthStage();
            }
        }
    }
    
    public void Tutorial_AtSubstageBtn()
    {
        // Refreshes both cached fields. Stages 1 and 2 close the stage tutorial, and stages 3 and
        // 4 brighten the friend weapon, with a separate variant for stage 4.
        tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;      
        stageProgress = GameRunningData.m_pIns.userInfo.stageProgress;
        
        if (tutorialProgress >= 0)
        {            
            if (stageProgress == 1 || stageProgress == 2)
            {                                
                UIMenu_Tutorial.singleton.CloseTutorial_Stage2();
            }
            else if (stageProgress == 3)
            {                            
                UIMenu_Tutorial.singleton.Bright_FriendWeapon();
            }
            else if (stageProgress == 4)
            {                
                UIMenu_Tutorial.singleton.Bright_FriendWeapon_FourStage();
            }
        }   
    }
    
    public void Tutorial_AtConfirmBtn()
    {
        int tutorProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        // This local shadows the cached field, so this handler leaves the field unchanged.
        int stageProgress = GameRunningData.m_pIns.userInfo.stageProgress;
        // Requires progress above zero, so 0 does nothing here, while the stage handlers above
        // accept 0.
        if (tutorProgress > 0)
        {
            if (stageProgress == 3 || stageProgress == 4)
            {
                UIMenu_Tutorial.singleton.Bright_StartGameBtn();
            }
        }
    }
    
    public void Tutorial_AtEquipBtn()
    {
        // Refreshes only the cached tutorial progress. The fixed nodes 7 and 12 are tested before
        // the level-gated skill and evolution checks, so those checks run only for other progress
        // values.
        tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        
        if (tutorialProgress == 7)
        {
            UIMenu_Tutorial.singleton.Equip_BrightEquipmentBtn();
        }
        else if (tutorialProgress == 12)
        {
            UIMenu_Tutorial.singleton.Strength_BrightStrengthenBtn();
        }
        else if (IsBeginningWeaponSkillTutorial())
        {
            UIMenu_Tutorial.singleton.Equip_WeaponSkill_UpgradeBtn();
        }
        else if(IsBeginningEvolutionTutorial())
        {
            UIMenu_Tutorial.singleton.Equip_EvolutionBtn();
        }
    }
    
    public void Tutorial_AtLotteryBtn()
    {
        // Value 6 is compared against the cached field, while 14 is read directly from userInfo.
        if (tutorialProgress == 6)
        {
            UIMenu_Tutorial.singleton.LotteryFriendValue_BrightOneTimeBtn();
        }
        else if (GameRunningData.m_pIns.userInfo.tutorialProgress == 14)
        {
            UIMenu_Tutorial.singleton.LotteryGem_BrightOneTime();
        }
    }
    
    public void Tutorial_AtLotterySureBtn()
    {
        tutorialProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
        if (tutorialProgress > 0)
        {
            // Progress 6 and progress 14 both brighten the same friend-value sure button.
            if (tutorialProgress == 6)
            {
                UIMenu_Tutorial.singleton.LotteryFriendValue_BrightSureBtn();
            }
            else if (tutorialProgress == 14)
            {
                UIMenu_Tutorial.singleton.LotteryFriendValue_BrightSureBtn();
            }
        }
    }
    
    public void Tutorial_EndLottery()
    {
        // Uses the cached progress. A value of 6 ends the friend-value step; 14 ends the gem
        // lottery step and brightens the battle button.
        if (tutorialProgress == 6)
        {
            GameTutorialManager.singleton.EndFriendValue();
        }
        else if (tutorialProgress == 14)
        {
            GameTutorialManager.singleton.EndGemLOttery();
            UIMenu_Tutorial.singleton.BrightBattleBtn();
        }
    }
}
