/*
 * Holds the game's interface, tutorial, achievement and collection-card texts in English and
 * French, and returns the one that matches the selected language. A shared instance, exposed
 * through Instance, builds both key-to-text tables once, when it is constructed. At that moment it
 * reads the achievement thresholds from GlobalConstants.Instance and bakes them into the strings.
 * Callers choose a language through CurrentLanguage or SetLanguage, then call GetText with a
 * dotted key. GetText reads whichever table the current language selects and falls back to the key
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <para>Description: Permet de gerer les textes localises.</para>
/// </summary>
public class LocalizationManager
{
    // ----------------- Sigleton.
    /// <summary>
    /// Interface
    /// </summary>
    private static readonly LocalizationManager s_instance = new LocalizationManager();
    /// <summary>
    /// Getter de l'instance
    /// </summary>
    public static LocalizationManager Instance
    {
        // The object comes from the static field initializer, which runs during type
        // initialization. This getter never builds anything itself and never returns null. The
        // first touch of the class may therefore run the constructor and, through it,
        // GlobalConstants.Instance.
        get
        {
            // Every call returns the same object, because the CLR completes static initialization
            // once per type, even when several threads race to it.
            return s_instance;
        }
    }

    // ----------------- Enum
    /// <summary>
    /// Les differentes langues disponibles.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Français
        /// </summary>
        FR,
        /// <summary>
        /// Englais
        /// </summary>
        EN
    }

    /// <summary>
    /// Langue courrante.
    /// </summary>
    LocalizationManager.Language m_currentLanguage;
    /// <summary>
    /// Getter / setter de la langue Courante
    /// 
    /// </summary>
    public LocalizationManager.Language CurrentLanguage
    {
        // This is the value GetText switches on. It starts as FR, because a fresh enum field is
        // zero and FR is the first member.
        get { return m_currentLanguage; }
        // Nothing is validated or notified. A new value only affects later GetText calls, so
        // strings already fetched keep the old language until they are looked up again. An integer
        // cast to a value outside FR and EN is stored as is, and GetText then returns keys
        // unchanged.
        set { m_currentLanguage = value; }
    }

    // ----------------- Dictionaries.
    private Dictionary<string, string> m_dictionaryEN;
    /// <summary>
    /// Both tables map dotted ids such as "main.touch" to display text. They are filled once in the
    /// constructor, and in this class only GetText reads them afterwards.
    /// </summary>
    private Dictionary<string, string> m_dictionaryFR;

    /// <summary>
    /// Constructeur.
    /// </summary>
    public LocalizationManager()
    {
        // The collection initializer calls Add for each pair, so repeating a key throws
        // ArgumentException here. Because the shared instance is built by a static initializer,
        // that error would surface as a TypeInitializationException on the first use of the class.
        // Each GlobalConstants limit is concatenated now. For example, with a ScoreLimit01 of
        // 5000, "ach.desc01" is stored as "Obtain 5000 Kamas in one game.\n(Current best : ", and
        // a later change to that constant is not reflected.
        m_dictionaryEN = new Dictionary<string, string>()
    {
        {"countdown.text", "Defend"},
        {"countdown.text02", "the Dofus!"},
        {"main.touch", "TOUCH TO START"},
        {"main.play", "PLAY"},
        {"main.collection", "COLLECTION"},
        {"hud.wave", "WAVE"},
        {"hud.chainBroken", "CHAIN BROKEN"},
        {"options.game", "An Pelnerix game"},
        {"options.prog", "Programming / Game Design"},
        {"options.art", "Art / Animation"},
        {"options.sound", "Sound Design"},
        {"options.more", "More Pelnerix games"},
        {"options.music", "Music"},
        {"gameOver.score", "SCORE"},
        {"gameOver.wave", "WAVES"},
        {"gameOver.chain", "BEST CHAIN"},
        {"gameOver.retry", "RETRY"},
        {"gameOver.collection", "GO TO COLLECTION"},
        {"achievement.unlock", "New card unlocked in your collection!"},
        {"achievement.new", "You have unlocked a new card!"},
        {"gameFinished.victory", "VICTORY!"},
        {"tuto.text01", "Let me teach you how to throw Tofus."},
        {"tuto.text02", "Touch the screen to move a Tofu under your finger."},
        {"tuto.text03", "Release your finger to attack."},
        {"tuto.text04", "You can also adjust your throw."},
        {"tuto.text05", "Touch and move your finger on the screen to set the angle."},
        {"tuto.text06", "When the angle is correct, lift your finger off the screen to throw the Tofu."},
        {"tuto.text07", "Train yourself before the battle begins!"},

        {"ach.title01", "GOOD SCORE"},
        {"ach.desc01", "Obtain "+ GlobalConstants.Instance.ScoreLimit01 +" Kamas in one game.\n(Current best : "},
        {"ach.title02", "GOOD CHAIN"},
        {"ach.desc02", "Do a "+ GlobalConstants.Instance.ChainLimit01 +" monsters chain.\n(Current best : "},
        {"ach.title03", "WAVE 7!"},
        {"ach.desc03", "Reach wave 7."},
        {"ach.title04", "GOOD FORTUNE"},
        {"ach.desc04", "Accumulate a total of "+ GlobalConstants.Instance.TotalGoldLimit01 +" Kamas.\n(You currently have : "},
        {"ach.title05", "HUNTER"},
        {"ach.desc05", "Beat "+ GlobalConstants.Instance.EnemyLimit01 +" monsters in total.\n(Current total : "},

		{"ach.title06", "GREAT SCORE"},
        {"ach.desc06", "Obtain "+ GlobalConstants.Instance.ScoreLimit02 +" Kamas in one game.\n(Current best : "},
        {"ach.title07", "GREAT CHAIN"},
        {"ach.desc07", "Do a "+ GlobalConstants.Instance.ChainLimit02 +" monsters chain.\n(Current best : "},
        {"ach.title08", "WARRIOR"},
        {"ach.desc08", "Beat "+ GlobalConstants.Instance.EnemyLimit02 +" monsters in total.\n(Current total : "},
        {"ach.title09", "WAVE 8!"},
        {"ach.desc09", "Reach wave 8."},
        {"ach.title10", "WAVE 9!"},
        {"ach.desc10", "Reach wave 9."},
        {"ach.title11", "GREAT FORTUNE"},
        {"ach.desc11", "Accumulate a total of "+ GlobalConstants.Instance.TotalGoldLimit02 +" Kamas.\n(You currently have : "},

		{"ach.title12", "MEGA SCORE"},
        {"ach.desc12", "Obtain "+ GlobalConstants.Instance.ScoreLimit03 +" Kamas in one game.\n(Current best : "},
        {"ach.title13", "MEGA CHAIN"},
        {"ach.desc13", "Do a "+ GlobalConstants.Instance.ChainLimit03 +" monsters chain.\n(Current best : "},
        {"ach.title14", "WAVE 10!"},
        {"ach.desc14", "Reach wave 10."},
        {"ach.title15", "MEGA FORTUNE"},
        {"ach.desc15", "Accumulate a total of  "+ GlobalConstants.Instance.TotalGoldLimit03 +" Kamas.\n(You currently have : "},
        {"ach.title16", "EXTERMINATOR"},
        {"ach.desc16", "Beat "+ GlobalConstants.Instance.EnemyLimit03 +" monsters in total.\n(Current total : "},

		{"ach.title17", "INCREDIBLE SCORE"},
        {"ach.desc17", "Obtain "+ GlobalConstants.Instance.ScoreLimit04 +" Kamas in one game.\n(Current best : "},
        {"ach.title18", "INCREDIBLE CHAIN"},
        {"ach.desc18", "Do a "+GlobalConstants.Instance.ChainLimit04+" monsters chain.\n(Current best : "},
        {"ach.title19", "FINAL WAVE!"},
        {"ach.desc19", "Reach the final wave."},
        {"ach.title20", "MILLIONAIRE !"},
        {"ach.desc20", "Accumulate a total of  "+GlobalConstants.Instance.TotalGoldLimit04+" Kamas.\n(You currently have : "},
        {"ach.title21", "LEGENDARY TOFU"},
        {"ach.desc21", "Beat "+GlobalConstants.Instance.EnemyLimit04+" monsters in total.\n(Current total : "},
        
        {"ach.title22", "COMPLETED !"},
        {"ach.desc22", "Beat all the "+GlobalConstants.Instance.SpawnPointCount+" waves of the game."},
        {"ach.title23", "RECRUITER"},
        {"ach.desc23", "Complete the game with "+GlobalConstants.Instance.FinishedTofuLimit+" Tofus."},
        {"ach.title24", "JACKPOT"},
        {"ach.desc24", "Complete the game with "+GlobalConstants.Instance.FinishedGoldLimit+" Kamas."},
        {"ach.title25", "PERFECT GAME"},
        {"ach.desc25", "Complete the game without breaking the chain."},

        {"card.desc01", "Everything started with a dance between the Great Dragon and the Great Goddess."},
        {"card.desc02", "From this dance, and from the love of the Great Dragon for the Goddess, a cosmic egg was born: the Krosmoz, the universe."},
        {"card.desc03", "The vast universe of the Krosmoz comprised thousands and thousands of planets. One of them is called the World of Twelve."},
        {"card.desc04", "The World of Twelve, rich and fertile land, has experienced several times. Here it is, at the Age of the Dofus."},
        {"card.desc05", "And here a few thousand years later, at the age of Wakfu. What happened between these two eras?"},
        {"card.desc06", "Ogrest became powerful by gathering the Dofus and wreaked havoc upon the World of Twelve."},
        {"card.desc07", "The six primordial Dofus: Dragon eggs that provide extraordinary powers."},
        {"card.desc08", "An incredible story took place in the year 400, at the age of Dofus."},
        {"card.desc09", "Bonta, a beautiful and vast city where live the advocates of the good cause..."},
        {"card.desc10", "This is Bonta on the World of Twelve map"},
        {"card.desc11", "In the year 400, Bonta is recovering from a vicious attack that occurred 10 years ago."},
        {"card.desc12", "Julith, nicknamed the Butcher, triggered the power of the Ebony Dofus, causing a cataclysm."},
        {"card.desc13", "One evening, as the atmosphere was upbeat and festive in Bonta, Julith reappeared."},
        {"card.desc14", "Julith wants her due: the Ebony Dofus."},
        {"card.desc15", "Here is Joris. He is about to become one of the greatest heroes of Bonta."},
        {"card.desc16", "Kerub Crepin, one of the greatest explorers of the World of Twelve. He is the adoptive father of Joris."},
        {"card.desc17", "Luis, the house that speaks (and moreover grumbles) where Joris and his grandpa-cat Kerub live."},
        {"card.desc18", "Khan Karkass, a star Gobbowl player of Bonta, idolized by Joris."},
        {"card.desc19", "Bakara, a young Huppermage who will lend a hand to Joris."},
        {"card.desc20", "Lilotte, Joris's best friend has also a role to play in this story."},
        {"card.desc21", "Atcham, a fearful murderer from Brakmar who will be bribed by Julith."},
        {"card.desc22", "This is Brakmar, the enemy of Bonta. Located on a volcanic soil, it's a city of evil and vice, of swindlers and crooks."},
        {"card.desc23", "The Ecaflip dimension and its ancestral temples."},
        {"card.desc24", "The Bonta stadium where a decisive game of Gobbowl will be played."},
        {"card.desc25", "This merry band is getting ready for an amazing adventure. Meet your heroes at the cinema to discover what awaits them!"}
    };

        // Keys mirror the English table. A key present in only one table makes GetText return the
        // bare key while the other language is selected. The French descriptions follow the same
        // pattern: thresholds are fixed at construction, and several texts stop right after a
        // label such as "(Record actuel : " or "(Vous en possédez : ", so a figure can follow
        // them.
        m_dictionaryFR = new Dictionary<string, string>()
    {
        {"countdown.text", "Défendez"},
        {"countdown.text02", "le Dofus !"},
        {"main.touch", "TOUCHEZ POUR DÉMARRER"},
        {"main.play", "JOUER"},
        {"main.collection", "COLLECTION"},
        {"hud.wave", "VAGUE"},
        {"hud.chainBroken", "CHAINE BRISÉE"},
        
        {"gameOver.score", "SCORE"},
        {"gameOver.wave", "VAGUES"},
        {"gameOver.chain", "CHAINE MAX."},
        {"gameOver.retry", "RECOMMENCER"},
        {"gameOver.collection", "VOIR LA COLLECTION"},
        {"options.game", "Un jeu Pelnerix"},
        {"options.prog", "Développement / Game Design"},
        {"options.art", "Graphisme / Animation"},
        {"options.sound", "Sound Design"},
        {"options.more", "Plus de jeux Pelnerix"},
        {"options.music", "Musique"},
        {"gameFinished.victory", "VICTOIRE !"},

        {"achievement.unlock", "Nouvelle carte débloquée dans la collection !"},
        {"achievement.new", "Vous avez débloqué de nouvelles cartes !"},

        {"tuto.text01", "Je vais vous expliquer comment lancer des Tofus."},
        {"tuto.text02", "Quand vous touchez, un Tofu se positionne sous votre doigt."},
        {"tuto.text03", "Quand vous relâchez, il décolle."},
        {"tuto.text04", "Vous pouvez également faire un tir orienté."},
        {"tuto.text05", "Il suffit de toucher et maintenir pour ajuster l'angle."},
        {"tuto.text06", "Quand votre angle est bon, relâchez pour lancer le Tofu."},
        {"tuto.text07", "Entrainez-vous avant de démarrer le combat !"},

        {"ach.title01", "JOLI SCORE"},
        {"ach.desc01", "Atteignez un score de "+ GlobalConstants.Instance.ScoreLimit01 +" kamas sur une seule partie.\n(Record actuel : "},
        {"ach.title02", "BELLE CHAINE"},
        {"ach.desc02", "Faites une chaîne de "+ GlobalConstants.Instance.ChainLimit01 +" mobs.\n(Record actuel : "},
        {"ach.title03", "VAGUE 7 !"},
        {"ach.desc03", "Atteignez la vague 7."},
        {"ach.title04", "BELLE FORTUNE"},
        {"ach.desc04", "Accumulez un total de "+ GlobalConstants.Instance.TotalGoldLimit01 +" Kamas.\n(Vous en possédez : "},
        {"ach.title05", "CHASSEUR"},
        {"ach.desc05", "Repoussez un total de "+ GlobalConstants.Instance.EnemyLimit01 +" monstres.\n(Vous en avez repoussé : "},
		
		{"ach.title06", "SUPER SCORE"},
        {"ach.desc06", "Atteignez un score de "+ GlobalConstants.Instance.ScoreLimit02 +" kamas sur une seule partie.\n(Record actuel : "},
        {"ach.title07", "SUPER CHAINE"},
        {"ach.desc07", "Faites une chaîne de "+ GlobalConstants.Instance.ChainLimit02 +" mobs.\n(Record actuel : "},
        {"ach.title08", "GUERRIER"},
        {"ach.desc08", "Repoussez un total de "+ GlobalConstants.Instance.EnemyLimit02 +" monstres.\n(Vous en avez repoussé : "},
        {"ach.title09", "VAGUE 8 !"},
        {"ach.desc09", "Atteignez la vague 8."},
        {"ach.title10", "VAGUE 9 !"},
        {"ach.desc10", "Atteignez la vague 9."},
        {"ach.title11", "SUPER FORTUNE"},
        {"ach.desc11", "Accumulez un total de "+ GlobalConstants.Instance.TotalGoldLimit02 +" Kamas.\n(Vous en possédez : "},

		{"ach.title12", "MEGA SCORE"},
        {"ach.desc12", "Atteignez un score de "+ GlobalConstants.Instance.ScoreLimit03 +" kamas sur une seule partie.\n(Record actuel : "},
        {"ach.title13", "MEGA CHAINE"},
        {"ach.desc13", "Faites une chaîne de "+ GlobalConstants.Instance.ChainLimit03 +" mobs.\n(Record actuel : "},
        {"ach.title14", "VAGUE 10 !"},
        {"ach.desc14", "Atteignez la vague 10."},
        {"ach.title15", "MEGA FORTUNE"},
        {"ach.desc15", "Accumulez un total de "+ GlobalConstants.Instance.TotalGoldLimit03 +" Kamas.\n(Vous en possédez : "},
        {"ach.title16", "EXTERMINATEUR"},
        {"ach.desc16", "Repoussez un total de "+ GlobalConstants.Instance.EnemyLimit03 +" monstres.\n(Vous en avez repoussé : "},
		
		{"ach.title17", "SCORE INCROYABLE"},
        {"ach.desc17", "Atteignez un score de "+ GlobalConstants.Instance.ScoreLimit04+" kamas sur une seule partie.\n(Record actuel : "},
        {"ach.title18", "CHAINE INCROYABLE"},
        {"ach.desc18", "Faites une chaîne de "+ GlobalConstants.Instance.ChainLimit04+" mobs.\n(Record actuel : "},
        {"ach.title19", "DERNIÈRE VAGUE !"},
        {"ach.desc19", "Atteignez la dernière vague."},
        {"ach.title20", "MILLIONNAIRE !"},
        {"ach.desc20", "Accumulez un total de "+ GlobalConstants.Instance.TotalGoldLimit04 +" Kamas.\n(Vous en possédez : "},
        {"ach.title21", "TOFU LEGENDAIRE"},
        {"ach.desc21", "Repoussez un total de "+ GlobalConstants.Instance.EnemyLimit04 +" monstres. \n(Vous en avez repoussé : "},
        
        {"ach.title22", "FINI !"},
        {"ach.desc22", "Battez les "+GlobalConstants.Instance.SpawnPointCount+" vagues du jeu."},
        {"ach.title23", "RECRUTEUR"},
        {"ach.desc23", "Terminez le jeu avec "+GlobalConstants.Instance.FinishedTofuLimit+" Tofus."},
        {"ach.title24", "MOISSON"},
        {"ach.desc24", "Terminez le jeu avec "+GlobalConstants.Instance.FinishedGoldLimit+" Kamas."},
        {"ach.title25", "PARTIE PARFAITE"},
        {"ach.desc25", "Terminez le jeu sans ne jamais rompre la chaîne."},

        


        {"card.desc01", "Tout commença par une danse entre le Grand Dragon et la Grande Déesse."},
        {"card.desc02", "De l’amour de ces deux êtres naquit le Krosmoz, un œuf cosmique semblable à notre univers."},
        {"card.desc03", "Le Krosmoz est composé d’une multitude de planètes. Dont une, appelée le « Monde des douze. »"},
        {"card.desc04", "Le Monde des Douze, terre riche et fertile, a connu plusieurs époques. La voici à l’Âge des Dofus."},
        {"card.desc05", "Et la voici quelques milliers d’années plus tard à l’ère du Wakfu. Que s’est-il passé entre ces deux époques ?"},
        {"card.desc06", "C’est Ogrest, rendu puissant par les Dofus, qui a causé la terrible transformation du monde des douze."},
        {"card.desc07", "Les six Dofus primordiaux : des oeufs de Dragons qui fournissent d’extraordinaires pouvoirs."},
        {"card.desc08", "Une incroyable histoire s’est déroulée en l’an 400, à l’Âge des Dofus."},
        {"card.desc09", "Bonta, une magnifique et vaste cité où vivent les honnêtes défenseurs du bien et de la paix..."},
        {"card.desc10", "Bonta, sur la carte du Monde des Douze."},
        {"card.desc11", "En l’an 400, Bonta se remet d’une terrible attaque survenue 10 ans auparavant."},
        {"card.desc12", "Julith, surnommée la Bouchère, avait déclenché la puissance du Dofus ébène, provoquant un cataclysme."},
        {"card.desc13", "Un soir, alors que tout Bonta est à la fête, Julith réapparait."},
        {"card.desc14", "Julith veut récupérer son dû : le Dofus ébène."},
        {"card.desc15", "Voici Joris. Il s’apprête à devenir un des plus grands héros de Bonta."},
        {"card.desc16", "Kérubim Crépin, un des plus grand explorateurs du monde des douze. Il est le papychat de Joris"},
        {"card.desc17", "Luis, la maison qui parle (et qui râle de surcroît) abrite Joris et son papychat"},
        {"card.desc18", "Khan Karkass, le champion de BoufBowl de Bonta idolâtré par Joris."},
        {"card.desc19", "Bakara une jeune Huppermage va venir prêter main forte à Joris."},
        {"card.desc20", "Lilotte, la meilleure amie de Joris a également un rôle à jouer dans cette histoire."},
        {"card.desc21", "Atcham, un terrible assassin de Brâkmar que Julith va soudoyer."},
        {"card.desc22", "Voici Brâkmar, l’ennemie de Bonta. Située sur un sol volcanique, elle transpire le soufre et la conspiration maléfique."},
        {"card.desc23", "La dimension Ecaflip et ses temples ancestraux."},
        {"card.desc24", "Le stade de Bonta où va se jouer une partie de boufbowl décisive."},
        {"card.desc25",  "Cette joyeuse bande s'apprête à vivre une aventure extraordinaire. Retrouvez vos héros au cinéma pour découvrir ce qui les attend !"}
    };
    }

    /// <summary>
    /// Retourne le texte par rapport à la langue courrante.
    /// </summary>
    /// <param name="key">Cler du texe a retourner. (ex : "main.touch" -> "TOUCHEZ POUR DÉMARRER"</param>
    /// <returns>Les textes correspondants à la cler dans la langue courrante</returns>
    public string GetText(string key)
    {
        // The table starts out empty so that a language matching neither case below still leaves a
        // usable dictionary. The lookup then misses and the key is returned, instead of a null
        // table being dereferenced.
        Dictionary<string, string> currentDictionary = new Dictionary<string, string>();

        // EN and FR select their own tables. There is no default branch, so any other value keeps
        // the empty table created above.
        switch (CurrentLanguage)
        {
            case Language.EN:
                currentDictionary = m_dictionaryEN;
                break;
            case Language.FR:
                currentDictionary = m_dictionaryFR;
                break;
        }

        string res;

        // TryGetValue avoids the KeyNotFoundException that the indexer would throw on a miss. A
        // null key still throws ArgumentNullException. The default comparer is case-sensitive, so
        // "Main.Touch" misses. Example: with FR selected, "main.touch" returns "TOUCHEZ POUR
        // DÉMARRER".
        if (currentDictionary.TryGetValue(key, out res))
        {
            // The stored text comes back as is, so an achievement description may end on an open
            // "(... : " label.
            return res;
        }
        else
        {
            // A missing id comes back unchanged, so "hud.score" returns "hud.score" rather than an
            // exception or null.
            return key;
        }
    }

    /// <summary>
    /// Passe la nouvelle langue
    /// </summary>
    /// <param name="language">Nouvelle langue des textes</param>
    public void SetLanguage(Language language)
    {
        // This only assigns CurrentLanguage. Both tables are already built, so the next GetText
        // call simply reads the other table.
        this.CurrentLanguage = language;
    }
}
