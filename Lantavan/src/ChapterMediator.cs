/*
 * Maps chapter indices to asset keys and reward products, where each chapter spans 30 completed
 * levels. A static table of chapter records supplies region, country, grid and reward ids, and the
 * string getters build keys from one record. Init builds the given and upcoming reward sets and
 * re-runs that rebuild on each user update event. ChapterComplete grants the finished chapter's
 * reward, refreshes the sets, shows a reward popup and reports analytics, while the two set
 * getters build the sets lazily if they are still null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANTAVAN.Server;
using UnityEngine;
using UserInterface.System;
using Purchasing;

public static class ChapterMediator 
{
    /// <summary>
    /// Chapter record whose properties are set only by its constructor; purchaseProduct is derived
    /// from the reward id rather than passed in.
    /// </summary>
    struct ChapterInformation
    {
        public string region {get; private set;}
        public string country {get; private set;}
        public string gridId{get; private set;}
        public string rewardId{get; private set;}
        public bool purchaseProduct{get; private set;}
        public Dictionary<int, int> chipOverrides{get; private set;}
        public bool unpack{get; private set;}
        
        public ChapterInformation(string reg, string countryCode, string grid, string reward, bool unpackager, Dictionary<int, int> chipSkips = null)
        {
            region = reg;
            country = countryCode;
            gridId = grid;
            rewardId = reward;
            unpack = unpackager;
            // A null chip map becomes a fresh empty dictionary so GetChapterChips never returns
            // null; no entry in the table passes one, so every map is empty.
            if(chipSkips == null)
            {
                chipOverrides = new Dictionary<int, int>();
            }
            else
            {
                chipOverrides = chipSkips;
            }
            // The four listed reward ids get purchaseProduct false, so neither ChapterComplete nor
            // UpdateProductRewards applies a product for them; every other id gets true.
            switch(rewardId)
            {
                case "hb.r.mtrd.cn.t3":
                case "hb.r.mtrd.it.t3":
                case "hb.r.mtrd.mx.t3":
                case "hb.r.mtrd.fr.t3":
                purchaseProduct = false;
                break;
                
                default:
                purchaseProduct = true;
                break;
            }
        }
    }
    
    /// <summary>
    /// List order is chapter order: index i is the chapter finished at 30*(i+1) completed levels,
    /// so reordering shifts every key and reward.
    /// </summary>
    static List<ChapterInformation> _chapterInformation = new List<ChapterInformation>() 
    {
        new ChapterInformation( "PARIS",        "FRA", "1", "hb.r.mtrd.fr.t3", true),
        new ChapterInformation( "SHANGHAI",     "CHI", "2", "hb.r.mtrd.cn.t3", true),
        new ChapterInformation( "ROME",         "ITA", "1", "hb.r.mtrd.it.t3", true),
        new ChapterInformation( "BORDEAUX",     "FRA", "2", "hb.r.ftr.md.tnk", false),
        new ChapterInformation( "BEIJING",      "CHI", "1", "hb.r.ftr.cn.drgn", false),
        new ChapterInformation( "PISA",         "ITA", "2", "hb.r.ftr.it.fntn", false),
        new ChapterInformation( "LYON",         "FRA", "3", "hb.r.ftr.md.hrp", false),
        new ChapterInformation( "MEXICOCITY",   "MEX", "1", "hb.r.mtrd.mx.t3", false),
        new ChapterInformation( "XIAN",         "CHI", "2", "hb.r.ftr.md.frpl", false),
        new ChapterInformation( "VENICE",       "ITA", "2", "hb.r.ftr.md.ufo", false),
        new ChapterInformation( "MARSEILLE",    "FRA", "2", string.Empty, false)
    };
    
    
    static HashSet<string> _productsToCome = null;
    public static HashSet<string> ProductsToCome
    {
        get
        {
            if(_productsToCome == null)
            {
                UpdateProductRewards();
            }
            return _productsToCome;
        }
    }
    
    static HashSet<string> _productsGiven = null;
    public static HashSet<string> ProductsGiven
    {
        get
        {
            if(_productsGiven == null)
            {
                UpdateProductRewards();
            }
            return _productsGiven;
        }
    }
    
    public static bool ShowChapterIntro = false;
    
    public static void Init()
    {
        UpdateProductRewards();
        UserAssistant.UserUpdatedEvent += UpdateProductRewards;
        // Shows the intro only on an exact chapter boundary with chapters left; e.g. 60 completed
        // levels gives 60 % 30 == 0 and 2 completed chapters, so with 11 chapters the flag is
        // true, while 61 levels gives false.
        ShowChapterIntro = Mediators.ProgressionMediator.GetCompletedLevels() > 0 && (Mediators.ProgressionMediator.GetCompletedLevels() % 30 == 0) && GetCompletedChapters() < GetChapterAmount();
    }
    
    public static int GetCompletedChapters()
    {
        // Integer division: 59 levels is 1 chapter, 60 is 2.
        return Mediators.ProgressionMediator.GetCompletedLevels() / 30;
    }
    
    public static int GetCurrentChapter()
    {
        // Chapter of the level being played, e.g. level index 45 is chapter 1.
        return MatchMediator.CurrentLevelIndex / 30;
    }
    
    public static string GetPostCardString(int index)
    {
        return "PostCard" + _chapterInformation[index].region;
    }
    
    public static string GetGridCardDefault(int index)
    {
        return "GridCard_" + _chapterInformation[index].country + "_1";
    }
    
    public static string GetGridCard(int index)
    {
        // Index 3 gives GridCard_FRA_2, whereas GetGridCardDefault gives GridCard_FRA_1.
        return "GridCard_" + _chapterInformation[index].country + "_" + _chapterInformation[index].gridId;
    }
    
    public static string GetChefString(int index)
    {
        return "SpecialChef" + _chapterInformation[index].country;
    }
    
    public static string GetGameBackground(int index)
    {
        return "GameBackgroundPackage" + _chapterInformation[index].country;
    }
    
    public static string GetChapterStamp(int index)
    {
        return "Stamp" + _chapterInformation[index].country;
    }
    
    public static string GetChapterName(int index)
    {
        return "region" + _chapterInformation[index].region;
    }
    
    /// <summary>
    /// Clamps the configured count to the table size: a config of 20 or -1 yields 11, a config of 5
    /// yields 5.
    /// </summary>
    public static int GetChapterAmount()
    {
        int count = ConfigAssistant.ChapterInfoCount;
        
        if(count > _chapterInformation.Count || count < 0)
        {
            count = _chapterInformation.Count;
        }
        
        return count;
    }
    
    public static Dictionary<int, int> GetChapterChips(int chapter)
    {
        // Indices at or past the end get a new empty dictionary instead of a list index exception.
        if(chapter >= _chapterInformation.Count)
        {
            return new Dictionary<int, int>();
        }
        
        return _chapterInformation[chapter].chipOverrides;
    }
    
    public static void ChapterComplete()
    {
        ShowChapterIntro = true;
        
        // The chapter just finished is the completed count minus one; with 60 completed levels
        // this is index 1 and the popup key becomes Reward_Quest2.
        int chapter = GetCompletedChapters() - 1;
        
        if(chapter < 0 || chapter >= _chapterInformation.Count)
        {
            return;
        }
        
        bool shouldUnpack = _chapterInformation[chapter].purchaseProduct;
        
        if(shouldUnpack)
        {
            string productId = _chapterInformation[chapter].rewardId;
            Purchasing.Product product = Purchasing.ProductList.GetProduct(productId);
            // A reward id missing from the product list ends the method here, skipping the set
            // refresh, popup and analytics.
            if(product == null)
            {
                return;
            }
            
            product.Apply();
        }
        
        UpdateProductRewards();
        
        // The second argument is true exactly when the chapter's reward is not a purchase product,
        // so nothing was applied above.
        PopupMachine.Spawn(new RewardPopup("Reward_Quest" + (chapter + 1), !shouldUnpack), false);
        
        AnalyticsMediator.ChefQuestComplete(chapter);
    }
    
    /// <summary>
    /// Rebuilds both sets from scratch: rewards of chapters below the completed count go to
    /// ProductsGiven, the rest to ProductsToCome. For completed purchase-product chapters, a listed
    /// product not yet marked purchased is applied, so each user update grants any earned reward
    /// still missing.
    /// </summary>
    public static void UpdateProductRewards()
    {
        _productsToCome = new HashSet<string>();
        _productsGiven = new HashSet<string>();
        
        int chapterCount = GetCompletedChapters();
        
        for(int i = 0; i < _chapterInformation.Count; ++i)
        {
            string rewardId = _chapterInformation[i].rewardId;
            if(i < chapterCount)
            {
                _productsGiven.Add(rewardId);
                
                if(!_chapterInformation[i].purchaseProduct)
                {
                    continue;
                }
                
                Purchasing.Product product = Purchasing.ProductList.GetProduct(rewardId);
                if(product == null)
                {
                    continue;
                }
                
                if(!product.IsPurchased())
                {
                    product.Apply();
                }
            }
            else
            {
                _productsToCome.Add(rewardId);
            }
        }
    }
    
    public static bool CompletedAllPuzzles()
    {
        // Compares completed regions, not chapters derived from levels, against the clamped
        // chapter amount.
        return Mediators.ProgressionMediator.GetCompletedRegions() >= GetChapterAmount();
    }
}
