using System.Collections.Generic;

/// <summary>
/// The fixed celebrity list, built once by the static constructor before the class is first used.
/// </summary>
public static class CelebrityStandin
{

    /// <summary>
    /// A public field, so other code can replace it or change its contents. Entries are added in id
    /// order, so each celebrity's id equals its list index, 0 to 8.
    /// </summary>
    public static List<Celebrity> celebrities;

    static CelebrityStandin()
    {
		//The components used in this file. Note that the wall puzzles are on the left and right.
		//md.a is archade theme variant a for example. Correct unequip and equip syntax in that it doesn't contain the wall component.
		 
		//PuzzleComponents:
		//Left and Right Wall Puzzle:
		//hb.r.ftr.md.arcd = Archade Feature.
		//hb.r.ftr.md.cello = Cello Feature.
		//hb.r.ftr.md.frpl = Firelpace Feature.
		//hb.r.ftr.md.piano = Piano Feature.
		//hb.r.ftr.md.sctr = Scratching post.
		//hb.r.ftr.md.tnk = Fish Tank Feature.
		 
		//Floor Puzzle:
		//hb.r.flr.cn.t2 = Triangle Floor.
		//hb.r.flr.fr.t3 - = Checkboard Floor.
		//hb.r.flr.it.t3 = Egyptian Floor.
		 
		//Maitre'D:
		//hb.r.ftr.fr.piano = Piano maitre'd
		//hb.r.ftr.it.fntn = Fountain??
		 
		//Lights:
		//hb.r.lght.fr.t3 = Modern Hanging lights.
		//hb.r.lght.it.t2 = Crystal Chandeliar ones.
		//hb.r.lght.md.t1 = Mod Egyptian Lights on the ceiling
		//hb.r.lght.mx.t3 = lights in egyptian ceiling.,
		 
		//Menus:
		//hb.r.mnu.it.t1 = Menu with a bunch of exotic meats.
		//hb.r.mnu.lt.t1 = Menu with a lot of the ingredients pulled out of the plates.
		 
		//Paintings:
		//hb.r.prp.md.t1.a = white and grey with bar sticks.
		//hb.r.prp.md.t2.b = sitting bull.
		//hb.r.prp.cn.t3.b = seizure inducing circle painting
		//hb.r.prp.fr.t3.a = ES-Er on the Island with 3/4 of all the pictures missing.
		 
		//Tables:
		//hb.r.tbl.md.t1 = low brown tables.
		//hb.r.tbl.md.t2 = low egyptian tables
		//hb.r.tbl.mx.t1 (table the stone saying Rock & Salt, three levels.)
		 
		//Theme:
		//hb.r.thm.md.t2 = post egyptian wall paper.
		//hb.r.thm.md.t3 = three rows captain marvel wallpaper.
		//hb.r.thm.cn.t1 = pigeon blue wallpaper.
		//hb.r.thm.fr.t3 = ES-Er mustache wallpaper
		//hb.r.thm.it.t2 = starry night wallpaper with a green moon??
		 
		//Windows:
		//hb.r.wndw.cn.t2 = Crystal Clear windows covering the entirety of a wall.
		//hb.r.wndw.fr.t3 = Red framed rectangular windows with odd images and placement in each pane.
		 
		//Tutorial puzzle:
		//hb.r.thm.it.t1 = it.t1 tutorial theme.
		//hb.r.flr.it.t1 = it.t1 tutorial floor.
        //hb.r.lght.it.t1 = it.t1 tutorial lights.
		//hb.r.tbl.it.t1 = it.t1 tutorial table.
		//hb.r.prp.it.t1.6 = hb.r.prp.it.t1.6 tutorial right wall painting.
		//hb.r.prp.it.t1.4 =  hb.r.prp.it.t1.4 tutorial left wall painting.

        celebrities = new List<Celebrity>();

        // Arguments are handle, name, toot progression targets, id, reward, requirements and
        // post-visit toots. Targets rise strictly across the whole list, from 10 up to 353.
        celebrities.Add(new Celebrity("LilWilly", "Lil' Willy", new List<int>() { 10 }, 0, 0.4f, new List<CelebrityRequirement>() { new CelebrityRequirement(5001, "hb.r.prp.md.t1.a") }, new List<int>()));
        // Each celebrity has as many targets as requirements: here two targets, 38 and 53, pair
        // with requirements 5002 and 5003. Requirement toot ids run 5001 to 5028, one per
        // requirement, with no gaps.
        celebrities.Add(new Celebrity("KimKardamom", "Kim Kardamom", new List<int>() { 38, 53 }, 1, 0.45f, new List<CelebrityRequirement>() { new CelebrityRequirement(5002, "hb.r.lght.it.t2"), new CelebrityRequirement(5003, "hb.r.prp.fr.t3.a") },new List<int>{6001, 6002, 6003}));
        celebrities.Add(new Celebrity("JackNicholsauce", "Jack Nicholsauce", new List<int>() { 68, 83 }, 2, 0.5f, new List<CelebrityRequirement>() { new CelebrityRequirement(5004, "hb.r.ftr.md.cello"), new CelebrityRequirement(5005, "hb.r.flr.cn.t2") },new List<int>{6004, 6005, 6006}));
        // Reward rises by 0.05 per celebrity, from 0.4 up to 0.6, and stays at 0.6 from LadyTarTar
        // onward.
        celebrities.Add(new Celebrity("FryinGosling", "Fryin' Gosling", new List<int>() { 98, 113, 128 }, 3, 0.55f, new List<CelebrityRequirement>() { new CelebrityRequirement(5006, "hb.r.ftr.md.sctr"), new CelebrityRequirement(5007, "hb.r.thm.cn.t1"), new CelebrityRequirement(5008, "hb.r.prp.cn.t3.b") },new List<int>{6007, 6008, 6009}));
        // From here on every celebrity has four targets and four requirements. Each requirement
        // names a different item, and no item is asked for twice in the list.
        celebrities.Add(new Celebrity("LadyTarTar", "Lady Tar Tar", new List<int>() { 153, 161, 172, 178 }, 4, 0.6f, new List<CelebrityRequirement>() { new CelebrityRequirement(5009, "hb.r.ftr.fr.piano"), new CelebrityRequirement(5010, "hb.r.thm.md.t2"), new CelebrityRequirement(5011, "hb.r.tbl.md.t1"), new CelebrityRequirement(5012, "hb.r.wndw.fr.t3") },new List<int>{6010, 6011, 6012}));
        celebrities.Add(new Celebrity("Psyder", "Psyder", new List<int>() { 184, 192, 200, 207 }, 5, 0.6f, new List<CelebrityRequirement>() { new CelebrityRequirement(5013, "hb.r.ftr.md.arcd"), new CelebrityRequirement(5014, "hb.r.prp.md.t2.b"), new CelebrityRequirement(5015, "hb.r.thm.fr.t3"), new CelebrityRequirement(5016, "hb.r.flr.it.t3") },new List<int>{5013, 5014, 5015}));
        celebrities.Add(new Celebrity("KatiBerry", "Kati Berry", new List<int>() { 215, 222, 230, 236 }, 6, 0.6f, new List<CelebrityRequirement>() { new CelebrityRequirement(5017, "hb.r.ftr.md.tnk"), new CelebrityRequirement(5018, "hb.r.flr.fr.t3"), new CelebrityRequirement(5019, "hb.r.lght.mx.t3"), new CelebrityRequirement(5020, "hb.r.thm.md.t3") }, new List<int>() { 5017, 5018, 5019, 5020 }));
        celebrities.Add(new Celebrity("GeorgeSpoony", "George Spoony", new List<int>() { 255, 268, 279, 292 }, 7, 0.6f, new List<CelebrityRequirement>() { new CelebrityRequirement(5021, "hb.r.lght.fr.t3"), new CelebrityRequirement(5022, "hb.r.tbl.md.t2"), new CelebrityRequirement(5023, "hb.r.thm.it.t2"), new CelebrityRequirement(5024, "hb.r.ftr.it.fntn") }, new List<int>() { 5021, 5022, 5023, 5024 }));
        celebrities.Add(new Celebrity("RockSalt", "Rock Salt", new List<int>() { 308, 328, 342, 353 }, 8, 0.6f, new List<CelebrityRequirement>() { new CelebrityRequirement(5025, "hb.r.tbl.mx.t1"), new CelebrityRequirement(5026, "hb.r.wndw.cn.t2"), new CelebrityRequirement(5027, "hb.r.lght.md.t1"), new CelebrityRequirement(5028, "hb.r.ftr.md.frpl") }, new List<int>() { 5025, 5026, 5027, 5028 }));
    }

}
