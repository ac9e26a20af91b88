/*
 * Holds every piece of user-facing text as a static string that the rest of the game reads
 * directly. Awake can switch GameStat.Lang to 1 from the system language and sets the two
 * language-name labels. Update then rewrites the whole table every frame from GameStat.Lang: 0
 * fills in English and 1 fills in Russian. A language change therefore shows within one frame
 * without reloading anything. Any other Lang value leaves the strings as they were last set.
 * SetLang and AddDetails build the interaction button label straight into
 * CharacterInteractor.ButtonText instead of going through the table.
 */
using UnityEngine;


[System.Serializable]
public class UMLang : MonoBehaviour
{
	
	/// <summary>
	/// Every entry starts empty and stays empty until the first Update fills it in, so text drawn
	/// earlier in that frame is blank.
	/// </summary>
	public static string NewGame = "";
	public static string StartGame = "";
	public static string LoadGame = "";
	public static string SaveGame = "";
	public static string GameSaved = "";
	
	
	
	public static string Options = "";
	public static string Exit = "";
	public static string Back = "";
	public static string LangTe = "";

	/// <summary>
	/// These two are set only in Awake, never per language, so the language picker shows each
	/// option in its own language whatever GameStat.Lang is.
	/// </summary>
	public static string English = "";
	public static string Russian = "";
	
	
	public static string Pause = "";
	public static string Continue = "";
	
	public static string Stats = "";
	public static string Store = "";
	
	public static string LevelT = "";
	public static string SensT = "";
	
	public static string NewChar = "";
	
	public static string Health = "";
	public static string Death = "";
	public static string ManaT = "";
	
	
	public static string PriceT = "";
	
	public static string Exp = "";
	public static string Gas = "";
	public static string Norm = "";
	public static string Slow = "";
	public static string Fast = "";
	
	
	
	public static string Score = "";
	
	public static string OpenT = "";
	public static string CloseT = "";
	public static string LockedT = "";
	
	public static string TalkT = "";
	public static string TakeT = "";
	public static string UseT = "";
	
	public static string LookT = "";
	public static string CollectT = "";
	public static string KillT = "";
	public static string BuyT = "";
	public static string LeaveT = "";
	public static string PushT = "";
	
	
	public static string ComeBackTomorrow = "";
	
	public static string WasNotKilled = "";
	
	public static string FullHealth = "";
	
	public static string NotDone = "";
	
	public static string LevelClear = "";
	
	public static string HaveNoTime = "";
	
	
	public static string Yes = "";
	public static string No = "";

	
	public static string NothingNew = "";
	public static string NothingInt = "";
	
	public static string MilitaryBuncer = "";
	public static string BossFight = "";

	public static string Cemetery = "";
	
	public static string theBoss = "";
	
	public static string UpgradeHealth = "";
	
	/// <summary>
	/// The battle overlay shows this after the monster's name, with a space between them.
	/// </summary>
	public static string AttackYou = "";
	
	public static string CansFood = "";
	
	public static string Water = "";
	public static string Food = "";
	
	public static string Tutorial_1 = "";
	public static string Day = "";
	
	
	public static string Taken = "";
	
	
	
	public static string Upgrades = "";
	
	public static string Item_39T = "";
	
	public static string PartsT= "";
	
	
	
	public static string SOD = "";
	public static string SOD_1 = "";
	public static string SOD_2 = "";
	public static string SOD_3 = "";
	public static string TooMany = "";
	public static string PostA = "";
	public static string NightWalk = "";
	public static string Upgr_1 = "";
	public static string Upgr_11 = "";
	public static string Upgr_12 = "";
	public static string Upgr_noten = "";
	
	public static string MoreOfThem = "";
	
	public static string YouHaveIt = "";
	
	
	public static string BuyFull = "";
	public static string BuyNo_ad = "";
	
	public static string NAStore1 = "";
	public static string NACon1 = "";
	public static string NADead1 = "";
	
	
	
	public static string MessBunc_1 = "";
	
	
	public static string ConS = "";
	public static string DungL = "";
	
	public static string MilBMsg = "";
	
	
	public static string MainObj = "";
	public static string MainObj1 = "";
	
	
	public static string VoidTip = "";
	
	public static string LForLock = "";
	
	/// <summary>
	/// Inspector switch for picking the language from the operating system; when it is off,
	/// GameStat.Lang keeps whatever value it already had.
	/// </summary>
	public bool Auto;
	
	public void Awake()
	{
		Debug.Log(Application.systemLanguage);
		
		// This can only move GameStat.Lang to 1 for the three listed system languages; it never
		// sets 0, so any other system language keeps the previous value.
		if(Auto == true)
		if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
			GameStat.Lang = 1;
		
		English = "English";
		Russian = "Русский";
	}
	
	
	/// <summary>
	/// Rewrites every localized field on each frame instead of only when the language changes. The
	/// two blocks are independent ifs keyed on GameStat.Lang. Any field added to the table must be
	/// assigned in both blocks, or it keeps the other language's text after a switch, or stays
	/// empty.
	/// </summary>
	public void Update()
	{
		if(GameStat.Lang == 0){
			
			NewGame = "New Game";
			StartGame = "Start Game";
			LoadGame = "Load Game";
			SaveGame = "Save Game";
			GameSaved = "Game saved";
			NewChar = "New character";
			
			Options = "Options";
			Exit = "Exit";
			Back = "Back";
			
			
			LangTe = "Language";
		
			Pause = "Pause";
			Continue = "Continue";
			
			SensT = "Cursor speed";
		
			Stats = "Stats";
			Store = "Store";
			LevelT = "Lvl.";
			Health = "Health";
			Death = "Death";
			ManaT = "Mana";
			Exp = "Exp";
			Gas = "Gas";
			Norm = "Normal";
			Slow = "Slow";
			Fast = "Fast";
			
			Score = "Score";
			
			OpenT = "Open";
			CloseT = "Close";
			TalkT = "Talk";
			LockedT = "Its locked";
		
			TakeT = "Take";
			UseT = "Use";
			LookT = "Look";
			CollectT = "Collect";
			KillT = "Kill";
			BuyT = "Buy";
			LeaveT = "Leave";
			PushT = "Push";
		
			ComeBackTomorrow = "Come back tomorrow.";
		
			WasNotKilled = "You have not killed this monster.";
		
			FullHealth = "You have a maximum health.";
		
			NotDone = "I can't leave right now";
		
			LevelClear = "Level cleared";
		
			HaveNoTime = "I don't have time for that!";
		
			Yes = "Yes";
			No = "No";

			NothingNew = "Nothing new";
			NothingInt = "Nothing interesting";
		
			theBoss = "the boss";
		
			UpgradeHealth = "Upgrades your maximum health.";
		
			AttackYou = "Has attacked you";
		
			CansFood = "cans of canned food.";
		
			Water = "Water";
			Food = "Food";
		
			Tutorial_1 = "Move the joysticks on the screen to move your character.";
			Day = "Day";
			
			
			Upgrades = "Upgrades";
		
			Item_39T = "Bullets";
		
			PartsT= "spare parts";
		
		
		
			SOD = "City of the dead";
			SOD_1 = "Restless shadows";
			SOD_2 = "Industrial waste";
			SOD_3 = "Path of the Dead";
			TooMany = "Too many of them";
			PostA = "Post-apocalyptic shopping";
			NightWalk = "Night walk";
			Upgr_1 = "Use spare parts to upgrade the bunker.";
			// The trailing space is there so that text appended after this prefix does not run
			// into it.
			Upgr_noten = "Not enough of ";
			// The upgrade descriptions end with a space so that further text, such as a price, can
			// follow them directly.
			Upgr_11 = "Armory. Gives more bullets. ";
			Upgr_12 = "Medical Room. Restores health. ";
			PriceT = "Price:";
		
			MoreOfThem = "New monsters are coming from the darkness.";
		
			YouHaveIt = "You already have this item";
		
		
			BuyFull = "Buy the full version of the game.";
			BuyNo_ad = "Ad free version";
		
		
			NAStore1 = "You can't get to the store. Too many zombies roaming around.";
			NACon1 = "You can't get to the construction site. Too many zombies roaming around.";
			NADead1 = "You can't get to the dungeon. Too many zombies roaming around.";
		
		
		
			MessBunc_1 = "You have noticed that nights becomes suspiciously quiet. Night missions unlocked.";
		
		
			ConS = "Construction site";
			DungL = "Dungeon";
		
			MilBMsg = "Looks like its a military bunker. I'll check it later. (Level unlocked)";
			MilitaryBuncer = "Military Bunker";
			BossFight = "Boss fight";
		
			Cemetery = "Cemetery";
		
		
			// The English and Russian objective texts carry the same counts (80 zombies, 20
			// candles); change both blocks together if the thresholds in play change.
			MainObj = "You can't get anywhere until more than 80 zombies roam the streets.";
			MainObj1 = "Collect 20 ghost candles to summon a boss";
		
		
			LForLock = "TIP: Press L to lock mouse";
			VoidTip = "TIP: Try to meditate before sleeping.";
		}
		
		// The Russian block has to assign the same set of fields as the English block above for a
		// switch in either direction to replace every string.
		if(GameStat.Lang == 1){
			
			NewGame = "Новая Игра";
			StartGame = "Начать Игру";
			LoadGame = "Загрузить";
			SaveGame = "Сохранить";
			GameSaved = "Игра сохранена";
			NewChar = "Новый персонаж";
			
			
			Options = "Опции";
			Exit = "Выход";
			Back = "Назад";
			
			
			
			LangTe = "Язык";
		
			Pause = "Пауза";
			Continue = "Продолжить";
			
			SensT = "Скорость курсора";
		
			Stats = "Характеристики";
			Store = "Магазин";
			LevelT = "Ур.";
			Health = "Здоровье";
			Death = "Смерть";
			ManaT = "Мана";
			Exp = "Опыт";
			Gas = "Бензин";
			Norm = "Норм";
			Slow = "Медленно";
			Fast = "Быстро";
			
			Score = "Счет";
			
			OpenT = "Открыть";
			CloseT = "Закрыть";
			TalkT = "Говорить";
			LockedT = "Тут закрыто";
		
			TakeT = "Взять";
			UseT = "Использовать";
			LookT = "Смотреть";
			CollectT = "Соберите";
			KillT = "Убейте";
			BuyT = "Купить";
			LeaveT = "Уйти";
			PushT = "Толкнуть";
		
			ComeBackTomorrow = "Приходите завтра.";
		
			WasNotKilled = "Вы еще не убили этого монстра.";
		
			FullHealth = "У вас максимум здоровья";
		
			NotDone = "Я не могу уйти прямо сейчас";
		
			LevelClear = "Уровень пройден";
		
			HaveNoTime = "У меня нет на это времени!";
		
			Yes = "Да";
			No = "Нет";
			
			NothingNew = "Ничего нового";
			NothingInt = "Ничего интересного";
		
			// Unlike the English "the boss", this entry holds only the noun form and has no
			// article.
			theBoss = "босса";
		
			UpgradeHealth = "Улучшает максимальное здоровье.";
		
			AttackYou = "Атаковал вас";
		
			CansFood = "банок с едой.";
		
			Water = "Вода";
			Food = "Еда";
		
			Tutorial_1 = "Двигайте джойстики на экране что бы двигать персонажа.";
			Day = "День";
		
			Upgrades = "Улучшения";
		
			Item_39T = "Пули";
		
			PartsT= "запчастей";
		
		
		
			SOD = "Город мертвых";
			SOD_1 = "Беспокойные тени";
			SOD_2 = "Индустриальный мусор";
			SOD_3 = "Путь мертвых";
			TooMany = "Их слишком много";
			PostA = "Постапокалиптический шоппинг";
			NightWalk = "Ночная прогулка";
			Upgr_1 = "Используйте запасные части что бы улучшить бункер.";
			Upgr_noten = "Нехватает ";
			Upgr_11 = "Оружейная. Дает больше патронов. ";
			Upgr_12 = "Медпункт. Восстанавливает здоровье. ";
			PriceT = "Цена:";
		
			MoreOfThem = "Новые монстры приходят из тьмы.";
		
			YouHaveIt = "У вас есть этот предмет";
		
		
			BuyFull = "Купите полную версию игры.";
			BuyNo_ad = "Версия без рекламы";
		
		
			NAStore1 = "Вы не можете попасть в магазин. Слишком много зомби бродит вокруг.";
			NACon1 = "Вы не можете попасть на стройку. Слишком много зомби бродит вокруг.";
			NADead1 = "Вы не можете попасть в подземелье. Слишком много зомби бродит вокруг.";
		
		
		
			MessBunc_1 = "Вы заметили, что ночью становится подозрительно тихо. Ночные миссии открыты.";
		
		
			ConS = "Стройка";
			DungL = "Подземелье";
		
		
			MilBMsg = "Похоже на военный бункер. Надо проверить потом. (Новая карта открыта)";
			MilitaryBuncer = "Бункер военных";
			BossFight = "Битва с боссом";
		
		
			Cemetery = "Кладбище";
		
		
		
			MainObj = "Вы не сможете никуда попасть пока больше 80 зомби бродит на улицах.";
			MainObj1 = "Нужно собрать 20 призрачных свечей, что бы вызвать босса";
		
		
			LForLock = "СОВЕТ: Нажмите L что бы скрыть курсор мыши.";
		
			VoidTip = "СОВЕТ: Помедитируйте перед сном.";
		}
		
	}
	
	
	
	/// <summary>
	/// Sets the interaction button label from a tag and the current GameStat.Lang, reading the
	/// language value directly rather than the string table, so it works even before Update has
	/// run. Only the exact tags "Interact", "Open" and "OpenDoor" are handled; any other tag, or a
	/// Lang other than 0 or 1, leaves ButtonText unchanged. Mode 1 also adds the instructional
	/// prefix through AddDetails; any other Mode keeps the bare verb.
	/// </summary>
	public static void SetLang(string Tag, int Mode)
	{
		if(Tag == "Interact"){
			if(GameStat.Lang == 0)
				CharacterInteractor.ButtonText = "Interact";
			if(GameStat.Lang == 1)
				CharacterInteractor.ButtonText = "Взаимодействовать";
			if(Mode == 1)
			AddDetails();
		}
		
		
		// "Open" and "OpenDoor" share one label, because the same button both opens and closes.
		if(Tag == "Open" || Tag == "OpenDoor"){
			if(GameStat.Lang == 0)
				CharacterInteractor.ButtonText = "Open/Close";
			if(GameStat.Lang == 1)
				CharacterInteractor.ButtonText = "Открыть/Закрыть";
			if(Mode == 1)
			AddDetails();
		}
	}
	
	
	
	/// <summary>
	/// Calls CharacterInteractor.Act first, then puts a tap instruction in front of whatever
	/// ButtonText holds after Act returns. For example, Lang 0 with tag "Interact" and Mode 1 gives
	/// "Tap to Interact". The prefix is prepended to the current text, so calling this again
	/// without SetLang resetting the label would stack a second prefix.
	/// </summary>
	public static void AddDetails()
	{
		CharacterInteractor.Act();
		
		if(GameStat.Lang == 0)
		CharacterInteractor.ButtonText = "Tap to "+CharacterInteractor.ButtonText;
		if(GameStat.Lang == 1)
		CharacterInteractor.ButtonText = "Нажми что бы "+CharacterInteractor.ButtonText;
	}
}
