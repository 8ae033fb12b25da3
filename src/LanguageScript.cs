/*
 * Holds all player-facing text in four languages as static jagged tables and returns it by
 * category, position and the current language. A caller passes a StringType and an index to
 * GetText. The enum value picks a table from stringList, the current language picks that table's
 * row, and the index picks the string. Overlay button captions go through one more step:
 * overlayButtons maps them to positions in the button labels. Tips are drawn at random through the
 * category lists in tips. Labels passed to GetText, and buttons and textures passed to the
 * Register methods, are kept in static lists, and setting Language walks those lists so each entry
 * is told to refresh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the current language and the three registration lists are shared by
/// the whole process. Nothing here creates an instance, and registered objects stay in the lists
/// until they compare equal to null when UpdateLabels prunes them.
/// </summary>
public class LanguageScript
{
	
	/// <summary>
	/// Each value is cast to int and used as the row number in every per-language table. The row
	/// order of each table, and of languageNames, must follow this declaration order: English is
	/// row 0, Dutch 1, German 2 and Spanish 3. A new language needs a new row, at the matching
	/// position, in every table, including tipMessages.
	/// </summary>
	public enum Languages
	{
		/// <summary>
		/// English has value 0, the default held by currentLanguage before Language is first set.
		/// </summary>
		English,
		Dutch,
		German,
		Spanish,
		/// <summary>
		/// Count is 4, one past Spanish, which equals the number of rows in each table. It is not a
		/// language. If Language is set to it, later GetText and GetTip calls index past the rows
		/// and throw.
		/// </summary>
		Count
	}
	
	/// <summary>
	/// Display names indexed by (int)Languages, four entries to match Count. Each name is written
	/// in its own language rather than translated per row, so it reads the same whatever language
	/// is current.
	/// </summary>
	public static readonly string[] languageNames = new String[]{
		"English", "Nederlands", "Deutsch", "Espagnol"};
	
	/// <summary>
	/// Picks the table GetText reads: the value is cast to int and used to index stringList. Adding
	/// a category means adding its table to stringList at the same position, before Count, or every
	/// later category shifts onto the wrong table.
	/// </summary>
	public enum StringType
	{
		/// <summary>
		/// ButtonLabels is also reached indirectly through GetButtonText, which stores positions in
		/// this table inside overlayButtons.
		/// </summary>
		ButtonLabels,    //0
		MenuLabels,   //1
		ImageTipTitles,
		ImageTipMessages,
		/// <summary>
		/// OverlayTitles, OverlayMessages and the rows of overlayButtons share one overlay id.
		/// Position k in each of them belongs to the same overlay.
		/// </summary>
		OverlayTitles,
		OverlayMessages,     //5
		/// <summary>
		/// TutorialMessages reads tutorialMessages. Its positions are tutorial steps, and some are
		/// kept empty as placeholders.
		/// </summary>
		TutorialMessages,
		HelpText1,
		HelpText2,
		HelpText3,
		/// <summary>
		/// Boosts reads boostTitles. The enum name and the table name differ, and only their
		/// positions in this enum and in stringList tie them together.
		/// </summary>
		Boosts,            //10
		BoostDescriptions,
		BoostMessages,
		MissionMessages,
		SystemMessages,
		/// <summary>
		/// Count is 15, the number of tables in stringList. Passed as a type, it indexes one past
		/// the end and throws.
		/// </summary>
		Count
	}
	
	public enum GroupStringType
	{
		OverlayButtons,    //0
		Count
	}
	
	/// <summary>
	/// Static field initializers run in textual order, so this value is already assigned when
	/// buttonLabels and helpText3 build their concatenated strings below. If it were moved after
	/// them, it would still be null at that moment. The concatenations would then treat it as
	/// empty, and the bare entry at button index 8 would be null in every language.
	/// </summary>
	private static readonly string leaderboardType = "Google Play";
	
	/// <summary>
	/// Starts as English until Language is set. Writing this field directly would switch all later
	/// lookups without notifying the registered labels, buttons or textures. Changes go through the
	/// Language setter so those objects are refreshed.
	/// </summary>
	private static LanguageScript.Languages currentLanguage = LanguageScript.Languages.English;

	/// <summary>
	/// Button captions, one row per language, with positions aligned across rows: index 4 is "Yes"
	/// in English and its translation in the other rows. Index 8 is the leaderboard name alone, and
	/// index 17 embeds it, so those positions track leaderboardType rather than being translated
	/// freely. overlayButtons stores positions in this table, so reordering entries here changes
	/// which caption each overlay button shows.
	/// </summary>
	private static readonly string[][] buttonLabels = {
		new String[] {"OK", "Go", "Continue", "Back", "Yes", "No", "Audio", "Language", leaderboardType, "Music is On", "Music is Off", "Sound is On", "Sound is Off", "Facebook Login", "Facebook Logout", "Skip Game Tutorial", "Reset Game Tutorial", "Tap here to log\n into " + leaderboardType  + ".","Tap here to log into Facebook.\n\nLogging in with Facebook lets you access\nthis friends-only high score chart.\n(BlastBall never posts or spams)"}, 
		new String[] {"OK", "Speel", "Verder", "Terug", "Ja", "Nee", "Audio", "Taal",  leaderboardType,"Muziek staat Aan", "Muziek staat Af", "Geluid staat Aan", "Geluid staat Af", "Facebook Login", "Facebook Logout", "Sla Tutorial over", "Speel Tutorial opnieuw", "Tik hier om in te\nloggen bij " + leaderboardType  + ".","Tik hier om in te loggen bij Facebook.\n\nHierdoor kan je de high scores van vrienden\nbekijken en Bursts met mekaar delen.\n(BlastBall post of spamt nooit)"}, 
		new String[] {"OK", "Los", "Weiter", "Zurück", "Ja", "Nein", "Audio", "Sprache", leaderboardType, "Musik ist An", "Musik ist Aus", "Sound ist An", "Sound ist Aus", "Facebook Login", "Facebook Logout", "Tutorial überspringen", "Tutorial zurücksetzen", "Hier tippen, um ins\n" + leaderboardType  + " einzuloggen.","Hier tippen, um bei Facebook einzuloggen.\n\nDurch den Facebook-Login kannst du die\nHighscore-Liste deiner Freunde sehen\n(BlastBall postet keinerlei Spam)"}, 
		new String[] {"OK", "Ir", "Continuar", "Volver", "Sí","No", "Audio", "Idioma", leaderboardType, "Música Encendida", "Música Apagada", "Sonido Encendido", "Sonido Apagado", "Iniciar sesión Facebook", "Cerrar sesión Facebook", "Omitir tutorial", "Reiniciar tutorial", "Toca aquí para iniciar\nsesión en " + leaderboardType  + ".","Toca aquí para iniciar sesión en Facebook.\n\nIniciar sesión en Facebook permite acceder a\nla tabla de puntuaciones de sólo amigos.\n(BlastBall jamás publica\nni envía correos basura)"}
	};

	/// <summary>
	/// Short menu captions, 13 per row in every language. GetText(MenuLabels, 13) or any higher
	/// index finds no entry and returns an empty string instead of throwing. Index 2 with Dutch,
	/// for example, gives "Ballen geplaatst".
	/// </summary>
	private static readonly string[][] menuLabels = {
		new String[] {"Loading...", "Local Player", "Balls placed", "Rows blasted", "Claim it","GOT IT", "1 day", "2 days", "1 TURN", "2 TURNS", "Tier 1", "All done", "Completed"}, 
		new String[] {"Laden...", "Lokale Speler", "Ballen geplaatst", "Rijen gemaakt", "Neem hem","HEBBES", "1 dag", "2 dag", "1 BEURT", "2 BEURTEN", "Groep 1", "Volbracht", "Voltooid"}, 
		new String[] {"Laden...", "Lokaler Spieler", "Bälle platziert", "Reihen sprengen", "Einfordern","GOT IT", "1 Tag", "2 Tage", "1 ZUG", "2 ZÜGE", "Stufe 1", "Fertig", "Fertiggestellt"},
		new String[] {"Cargando...", "Jugador local", "Bolas colocadas", "Filas explotadas", "Reclamar","GOT IT", "1 día", "2 días", "1 TORNO", "2 TORNOS", "Nivel 1", "Todo Hecho", "Terminado"}
	};

	/// <summary>
	/// Headline text for image tips, four per row, with positions aligned across languages. Line
	/// breaks are embedded in each string, so each translation carries its own break points to fit
	/// its own wording.
	/// </summary>
	private static readonly string[][] imageTipTitles = {
		new String[] {"Blast longer rows to\nscore more points!\n", "Blast rows of 5\nballs or more in\nevery direction\n", "Power squares\ngive extra\npoints per turn!", "Blast specials to\nscore more points!"}, 
		new String[] {"Maak langere rijen\nvoor meer punten!\n", "Maak rijen in alle\nrichtingen", "Power squares\nleveren extra punten\nop per beurt!","Maak rijen met\nspeciale ballen\nvoor meer punten!\n"}, 
		new String[] {"Sprenge längere\nReihen für mehr\nPunkte!\n\n", "Sprenge Reihen von\n5 oder mehr Bällen\nin jede richtung.\n", "Power-Quadrate\ngeben mehr\nExtrapunkte pro Zug!", "Sprenge Spezialbälle\nfür mehr Punkte!"}, 
		new String[] {"Explota filas más\nlargas para obtener\nmás puntos.\n\n", "Explota filas de 5\nbolas o más en todas\nlas direcciones\n", "Los cuadrados\npotentes dan puntos\nextras en cada turno.", "Explota las bolas\nespeciales para\nobtener más puntos.\n"}
	};

	/// <summary>
	/// Captions for image tips. The same score caption, "6 balls = 96 Points" in English, sits at
	/// both position 2 and position 8 of each row. Those positions are read independently, so
	/// editing one does not change the other, and both must keep their place.
	/// </summary>
	private static readonly string[][] imageTipMessages = {
		new String[] {"Press (i) on any screen for help", "5 balls = 50 Points", "6 balls = 96 Points", "7 balls = 196 Points", "8 balls = 400 Points", "horizontal", "diagonal", "vertical", "6 balls = 96 Points", "4 + 2 special balls = 384 Points", "1 + 5 special balls = 2576 Points", "4 normal balls\nPower square\n30 points/turn", "4 special balls\nMega square\n300 points/turn"}, 
		new String[] {"Druk (i) voor uitleg over het huidige scherm", "5 ballen = 50 Punten", "6 ballen = 96 Punten", "7 ballen = 196 Punten", "8 ballen = 400 Punten", "horizontaal", "diagonaal", "verticaal", "6 ballen = 96 Points", "4 + 2 special ballen = 384 Punten", "1 + 5 special ballen = 2576 Punten", "4 normal ballen\nPower square\n30 punten/beurt", "4 special ballen\nMega square\n300 punten/beurt"}, 
		new String[] {"Du kannst jederzeit auf (i) tippen, um die Hilfe aufzurufen", "5 Bälle = 50 Punkte", "6 Bälle = 96 Punkte", "7 Bälle = 196 Punkte", "8 Bälle = 400 Punkte", "horizontal", "diagonal", "vertikal", "6 Bälle = 96 Punkte", "4 + 2 Spezialbälle = 384 Punkte", "1 + 5 Spezialbälle = 2576 Punkte", "4 normale Bälle\nPower-Quadrat\n30 Punkte/runde", "4 Spezialbälle\nMega-Quadrat\n300 Punkte/runde"},
		new String[] {"Pulsa (i) en la pantalla para ver la ayuda", "5 bolas = 50 puntos", "6 bolas = 96 puntos", "7 bolas = 196 puntos", "8 bolas = 400 puntos", "horizontal", "diagonal", "vertical", "6 bolas = 96 puntos", "4 + 2 bolas especiales = 384 puntos", "1 + 5 bolas especiales = 2576 puntos", "4 bolas normales\nCuadrado Potente\n30 puntos/turno", "4 bolas especiales\nMega Cuadrado\n300 puntos/turno"}
	};

	/// <summary>
	/// Overlay titles indexed by overlay id. Every row here holds 24 entries, the same as the
	/// number of rows in overlayButtons, so one id is valid in all three overlay tables. The empty
	/// strings are real entries. They keep later positions in place and come back from GetText as
	/// blank titles.
	/// </summary>
	private static readonly string[][] overlayTitles = {
		new String[] {"", "Welcome to\nBlastball!", "Good job!\n", "Congratulations!", "Boosts tutorial", "Replay game tutorial", "Skip game tutorial", "", "", "", "", "", "", "", "", "Balance\n\n", "", "Professor B's Tip", "Daily Boost Bonus", "", "Hey coin hoarder!","\n\n\n\n\nBrainpower\nalmost depleted!", "Quit game", "Important!"}, 
		new String[] {"", "Welkom bij\nBlastball!", "Mooi zo\n", "Proficiat!","Boosts tutorial",  "Speel game\ntutorial opnieuw", "Sla game\ntutorial over", "", "", "", "", "", "", "", "", "Munten\n\n", "", "Tip",  "Dagelijkse\nBoost Bonus\n",  "", "Hey spaarder!","\n\n\n\n\nBrainpower\nbijna leeg!", "Einde spel", "Belangrijk!"}, 
		new String[] {"", "Willkommen bei\nBlastBall!", "Gut gemacht!\n", "Gratulation!", "Booster-Tutorial", "Tutorial erneut spielen", "Tutorial überspringen", "", "", "", "", "", "", "", "", "", "", "Tipp von\nProfessor B.\n", "Täglicher\nBooster-Bonus\n", "", "", "", "Spiel beenden", ""},
		new String[] {"", "Bienvenido a\nBlastball", "Buen trabajo.\n", "Felicidades.", "Tutorial de\nPotenciadores", "Reproducir tutorial", "Omitir tutorial", "", "", "", "", "", "", "", "", "", "", "Consejo del\nProfesor B.\n", "Bono del\npotenciador diario\n", "", "", "", "Salir del juego", ""}
	};

	/// <summary>
	/// Body text for the same overlay ids as overlayTitles, including the leading line breaks some
	/// entries carry. The German and Spanish rows have empty strings at positions where the English
	/// and Dutch rows have text. GetText returns those blanks as they are, because it never falls
	/// back to another language.
	/// </summary>
	private static readonly string[][] overlayMessages = {
		new String[] {"", "Blastball is a 'five in a row'\ngame with a twist.\n\nIn two easy steps, we'll\nshow you the ropes.\n\n", "Ready to learn\nabout special balls?\n\nBlasting a row will remove\nthe outer balls of that row.\nThe balls in the center will\nturn into special balls of\nthe opposite color.\n\n\n\n", "You've mastered all\nBlastball mechanics.\n\nJust remember:\nDon't stress if you can't\nblast a row every turn.\nBuilding a great set-up of balls\nis what it's all about.\n\n\n" , "You'll unlock a new boost\nevery day you play.\n\nUse them to get higher scores\nand to complete missions.\n\n", "The next game will start\nthe tutorial again.\n\nAre you sure?","Are you sure?", "", "", "", "\n\n\n\n\n\n\n\n\nWORST.PLAYER.EVER.\nSERIOUSLY.WTF.", "", "", "", "WORST.PLAYER.EVER.\nSERIOUSLY.WTF.", "", "", "", "", "", "You’ve got enough coins to\nbuy the XBoost.\nBoosts only have to be bought\nonce and lead to higher\nscores every game.\n\nBuy it now and start using it?","\n\n\n\nYou can fill up your Brainpower\nby completing missions,\nor just taking a 1 hour break.\n\nUnlimited charges can be\nbought in the Coin Store.","Are you sure\nyou want to quit?","Every game you play\ndepletes one charge of\nyour brainpower battery.\n\n\n\n\nYou earn charges by\ncompleting Missions or\ntaking a 20 minute break." }, 
		new String[] {"", "Blastball is een game van\n vijf op een rij, maar\nmet een twist.\n\nIn twee simpele stappen\nleer je het spel.\n\n", "Klaar om de speciale\nballen te leren kennen?\nAls een rij ontploft,\nverdwijnen de buitenste\nballen van die rij.\nDe ballen in het midden\nveranderen dan in speciale\nballen van de andere kleur.\n\n\n\n", "Je kent nu alle\nBlastball regels.\n\nBelangrijk:\nJe hoeft niet elke beurt\neen rij te doen ontploffen.\nOpbouwen naar een hoogtepunt\nlevert de hoogste score op.\n\n\n\n", "Voor een spel begint,\nkan je zes boosts en bursts\nkiezen om je te helpen.\n\nTik op een Boost of Burst\ntom een uitleg te zien.\n\n","Het volgende spel zal\nde tutorial opnieuw doen\nbeginnen. Ben je zeker?","Ben je zeker?", "", "", "", "\n\n\n\n\n\n\n\n\nSLECHTSTE.SPELER.OOIT.\nSERIEUS.WTF.", "", "", "", "SLECHTSTE.SPELER.OOIT.\nSERIEUS.WTF.", "", "", "", "", "", "Je hebt genoeg munten om\nde XBoost te kopen.\nJe hoeft die power-up maar\neen keer te kopen en hij levert\nje elk spel meer punten op.\n\nNu kopen en meteen gebruiken?","\n\n\n\nJe vult de Brainpower batterij\ndoor missies te doen,\nof door een uur te wachten.\n\nEen eindeloze batterij\nkoop je in de Coin Store.","Ben je zeker\ndat je wil stoppen?","Elk gespeeld spel\nledigd een lading van\nje brainpower batterij.\n\n\n\n\nJe vult ze opnieuw op\ndoor missies te volbrengen\nof 20 min. te pauseren." }, 
		new String[] {"", "BlastBall ist ein 'fünf in einer Reihe'\n'-Spiel der etwas anderen Art.\n\n'In zwei einfachen Schritten\n zeigen wir dir, wie es funktioniert.\n\n", "Bereit, die Spezialbälle\nkennenzulernen?\n\nWenn du eine Reihe sprengst,\nwerden die äußeren Bälle dieser Reihe\nentfernt. Die Bälle im Zentrum\nwerden zu Spezialbällen der\ngegensätzlichen Farbe.\n\n\n\n", "Du beherrscht jetzt alle\nMechaniken von BlastBall.\n\nDenk daran:\nKeine panik, wenn du nicht jede\nRunde eine Reihe sprengen kannst.\nEs geht nur darum, ein tolles\nRepertoire an Bällen aufzubauen.\n\n\n" , "Wenn du spielst, schaltest du am\njeder Tag immer einen neuen\nBooster frei. Benutze sie, um einen\nhöheren Highscore zu erreichen\nund Missionen abzuschließen.\n\n", "Das nächste Spiel startet\nerneut das Tutorial.\n\nBist du sicher?","Bist du sicher?", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Willst du das Spiel\nwirklich verlassen?",""}, 
		new String[] {"", "Blastball es un juego de\n'cinco en raya' con un giro.\n\nTe enseñaremos cómo jugar\nen un santiamén.\n\n", "¿Listo para aprender sobre\nlas bolas especiales?\n\nLa explosión de una fila eliminará\nlas bolas exteriores de esa fila.\n Las bolas en el centro se\nvolverán bolas especiales\ndel color contrario.\n\n\n\n", "Has dominado toda la\nmecánica de Blastball.\n\nRecuerda:\n No te angusties si no puedes\nexplotar una fila en cada turno.\nDe lo que se trata es construir\n un buen conjunto de bolas.\n\n\n" , "Desbloquearás un nuevo\npotenciador cada día\nque juegues. Utilízalos\npara conseguir puntuaciones\nmás altas y realizar misiones.\n\n", "El siguiente juego\nvolverá a iniciar el tutorial.\n\n¿Seguro?","¿Seguro?", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "¿Seguro que\ndeseas salir?",""}
	};

	/// <summary>
	/// Two caption slots per overlay id: row k belongs to overlay k, and each value is a position
	/// in the button labels, with -1 for no button. With English, row 22 {4,5} gives "Yes" and
	/// "No", row 20 {0,5} gives "OK" and "No", and row 0 {-1,-1} gives null for both slots. There
	/// are 24 rows and 2 columns, so GetButtonText accepts index 0 to 23 and button 0 or 1.
	/// </summary>
	private static readonly int[,] overlayButtons = {
		{-1,-1}, 
		{1,-1}, 
		{2,-1}, 
		{2,-1}, 
		{2,-1}, 
		{4,5},  //5
		{4,5}, 
		{2,-1}, 
		{2,-1}, 
		{2,1},
		{2,-1}, //10
		{2,-1}, 
		{2,-1}, 
		{2,1}, 
		{2,-1}, 
		{3,-1}, //15
		{3,-1}, 
		{1,-1}, 
		{-1,-1}, 
		{-1,-1}, 
		{0,5},  //20
		{1,-1},  //21 
		{4,5},  //22
		{2,-1}   //23 
	};

	/// <summary>
	/// Gameplay tips, ten per row in every language. This table is not in stringList. It is read
	/// only through GetTip, which picks a position from the tips categories rather than taking one
	/// from the caller.
	/// </summary>
	private static readonly string[][] tipMessages = {
		new string[] {"You don't need to make a\nrow every turn.\nBuilding towards longer\nrows is a good strategy.\n","Skipped through the tutorial?\nYou can re-activate it\nin the options menu.\n","Try not to use the\nspecial balls, but blast\nthem in a row.\nYou'll earn more points.\n","Like BlastBall and want\nto show your skills?\n\nNext time you see a\nfriend using his iOS device,\nwhy not promote our game?\n\n","Need some training?\nThe BlastBall Missions\nwill teach you\nall gameplay mechanics.\n","If you press pause\nduring play, you can review\nthe current Missions.\n","Don't start making rows\nin your first few turns,\nbut start planting balls to\ncreate longer rows and\ncombo's later in the game.\n","Putting four identical\nballs on one square\ncreates a Power Square.\nPower Squares yield\npoints every turn.\n", "Ever made a row\nof 5 special balls?\n","Having trouble completing\na \"score X or higher\" mission?\nTry using boosts\nto reach your goal.\n"}, 
		new string[] {"Je hoeft niet elke beurt\neen rij te maken. Opbouwen\nnaar langere rijen is een\ngoede tactiek.\n","De tutorial overgeslagen?\nJe kan die opnieuw spelen\nvia het opties menu.\n","Probeer de speciale ballen\nniet te gebruiken, maar neem\nze mee in een rij. Je zal meer\npunten verdienen.\n","Vind je BlastBall leuk en wil\nje uitpakken met je score?\n\nWaarom ons game niet\npromoten als een vriend zijn\niOS toestel bovenhaalt?\n\n","Wat training nodig?\nDe BlastBall Missies\nleren je alle trucjes.\n","Als je het spel pauzeert,\nkan je de huidige Missies\nbekijken.\n","Maak niet meteen rijen in je\neerste beurten, maar zet ballen\nom langere rijen en combo’s\nte maken verderop in het spel.\n","Vier identieke ballen op\neen vierkant vormen een\nPower Square. Hiermee verdien\nje elke beurt punten.\n", "Ooit al een rij van\nvijf speciale ballen gemaakt?\n","Moeite met een\n\"score X of hogere\" missie?\nProbeer eens wat Bursts te\nkopen om je doel te bereiken.\n"}, 
		new string[] {"Du musst nicht in jedem\nZug eine Reihe bilden.\nAuf längere Reihen\nhinzuarbeiten ist eine\ngute Strategie.\n","Hast du das\nTutorial überspringen?\nDu kannst es im\nOptionsmenü reaktivieren.\n","Versuche, die Spezialbälle\nnicht zu verwenden, sondern\nmit einer Reihe zu sprengen.\nSo erhältst du mehr Punkte.\n","Dir gefällt BlastBall und du\nwillst dein können zeigen?\n\nWenn du das nächste mal einen\nFreund mit seinem iOS-Gerät\nsiehst, kannst du ihm ja unser\nSpiel empfehlen!\n\n","Du brauchst Übung?\nDie BlastBall-missionen\nbringen alle\nSpielmechanik bei.\n","Wenn du während des spielens\nauf Pause tippst, wird dir\ndie aktuellen Missionen angezeigt.\n","Bilde nicht sofort in deinen\nersten Zügen Reihen,\nsondern platziere Bälle,\num später im Spiel längere Reihen\nund Combos zu bilden.\n","Vier identische bälle\nin einem Quadrat bilden\nein Power-Quadrat.\nPower-Quadrate geben\njeden Zug Punkte.\n","Schon mal eine reihe aus\n5 spezialbällen gebildet?\n","Du hast Schwierigkeiten,\neine „Erziele X Punkte oder\nmehr“-Mission zu schaffen?\nVersuche, dein Ziel mit\nBoostern zu erreichen.\n"}, 
		new string[] {"No necesitas crear una\nfila en cada turno.\nLa estrategia buena es trabajar\npara tener filas más largas.\n","¿Te saltaste el tutorial?\nLo puedes reactivar\nen el menú opciones.\n","Intenta no utilizar las\nbolas especiales, pero\nexplótalas en la fila.\nAsí ganarás más puntos.\n","¿Te gusta Blastball y deseas\npresumir de tus habilidades?\n\nLa próxima vez que uno de tus\namigos esté con su dispositivo\niOS, háblale de nuestro juego.\n\n","¿Necesitas practicar?\nLas Misiones Blastball\nte enseñarán la\nmecánica del juego.\n","Si pulsas pausa durante\nel juego, podrás revisar\nlas Misiones actuales\n","No construyas filas en\ntus primeros turnos, mejor\nempieza a plantar bolas\npara crear filas más largas\ny combinaciones más\nadelante en el juego.\n\n","Si pones cuatro bolas idénticas\nen un cuadrado creas\nun Cuadrado Potente.\nLos Cuadrados-Potentes te\ndan puntos en cada turno.\n","¿Alguna vez has creado una\nfila de 5 bolas especiales?\n","¿Tienes problemas para\nalcanzar una misión \n\"Obtén X puntos o más\"?\nIntenta utilizar los\npotenciadores para lograr\ntu objetivo.\n\n"}
	};

	/// <summary>
	/// Tip categories: row k lists the positions in tipMessages that GetTip may return for category
	/// k. There are three rows, so category must be 0, 1 or 2. Positions may repeat across
	/// categories (2 and 3 appear in all three), and each must stay below 10, the length of every
	/// tipMessages row.
	/// </summary>
	private static readonly int[][] tips = {
		new int[] {0,1,2,3},
		new int[] {2,3,4,5,6,7},
		new int[] {2,3,4,6,8,9}
	};

	/// <summary>
	/// Tutorial prompts by step position. Empty strings keep places for steps that show no text. A
	/// row can be empty at a position where another language has text, and GetText returns that
	/// blank with no substitute.
	/// </summary>
	private static readonly string[][] tutorialMessages = {
		new String[] {"", "", "Drag the ball below\nto the blinking area.", "Each time you drag a ball,\nyou must also slide a square.","You don't have to blast a row\nevery turn. Now just drag\nanother ball into the game.","Squares can push each other.\nSlide the entire bottom row\nto the right.","As more balls get placed,\nmore options will be created.\nDrag another ball.","Moving the squares also lets\nyou create a set-up for a row.\nSlide a square.","It's up to you now!\nRemember, it's OK to just place\nballs and start building towards rows.\nDrag another ball.","As more balls get placed,\nmore options will be created.\nDrag another ball.","Moving the squares also lets\nyou create a set-up for a row.\nSlide a square.","Drag a ball.\nRemember, your goal\nis to blast rows of five balls.","Slide a square.\nRemember, your goal\nis to blast rows of five balls.","You can't slide a square\nback the next turn.","You can only change\nthe color of a regular ball.","Boom!\nGo on, drag another ball.","Boom!\nGo on, slide another square.","Yeah! Now\ndrag another ball.","Yeah! Now\nslide another square.","You got it!\nNow drag another ball.","You got it!\nNow slide another square.","","","","Blast a row and special balls\nappear in the center of the row.\nThese balls have an ability.\nBlast a row and see what happens.","Use a special yellow ball to\nrotate any square.\nTap the special to use it, then\npress and rotate the regular ball.","Use a special purple ball to change\nthe color of any regular ball.\nTap the special to use it, then\ntap the regular ball.","Use this special ball\nand rotate the square to\nblast a row.","Last one!\nFirst, slide the square.","Now tap the special purple\nand change the color of the\nregular ball to blast\nthe final tutorial row.","","This is a screw.\nIt will make the square you place it on unmovable.\nBlast the screw in a row to free the square.","This is a bomb.\nBlast it in a row before its timer runs out.\nIf you don't, it's game over.","Pressing the icon again lets you buy a second Defuse bust.\nYou can also send a gift to a friend, and get the\nsecond Defuse burst for FREE. Try it!","" }, 
		new String[] {"", "", "Sleep de bal hieronder\nnaar het blinkend deel\nvan het bord.", "Nadat je een bal hebt geplaatst,\nmoet je telkens\neen vierkant verslepen.","Je hoeft niet elke beurt\neen rij te maken.\nSleep nu gewoon een\nbal in het spel.","Vierkanten kunnen mekaar duwen.\nSchuif de hele onderste\nrij naar rechts.","Hoe meer ballen je plaatst,\nhoe meer opties er komen.\nSleep nog een bal in het spel.","Als je een vierkant verschuift,\nkan je ook een rij voorbereiden.\nVerschuif een vierkant.","Nu is het aan jou!\nOnthoud dat je kan opbouwen\nnaar rijen door ballen te plaatsen.\nSleep nog een bal in het spel.","Hoe meer ballen je plaatst,\nhoe meer opties er komen.\nSleep nog een bal in het spel.","Als je een vierkant verschuift,\nkan je ook een rij voorbereiden.\nVerschuif een vierkant.","Sleep een bal in het spel.\nJe doel is om rijtjes\nvan 5 ballen te maken.","Verschuif een vierkant.\nJe doel is om rijtjes\nvan 5 ballen te maken.","Je kan een vierkant niet terug\nschuiven in de volgende beurt.","Je kan enkel de kleur\nvan een normale bal veranderen.","Boom!\nBlijven gaan,\nsleep nog een bal in het spel.","Boom!\nBlijven gaan,\nverschuif nog een vierkant.","Yeah! Nu sleep nog\neen bal in het spel.","Yeah! Nu verschuif nog\neen vierkant.","On a roll!\nNu sleep nog een bal in het spel.","On a roll!\nNu verschuif nog een vierkant.","","","","Maak een rij en speciale ballen\nzullen verschijnen in het midden\nvan die rij. Deze hebben speciale\neigenschappen. Laten we kijken\nwat er gebeurt.","Gebruik een speciale gele bal om\neen vierkant rond te draaien. Tik op\nde speciale bal om die te gebruiken,\nen hou dan de normale bal ingedrukt\nterwijl je de vierkant ronddraait.","Gebruik een speciale paarse bal\nom de kleur van een normale bal\nte veranderen. Tik op de speciale\nbal om die te gebruiken,\nen tik dan op de gewone bal.","Gebruik deze speciale bal\nen draai de vierkant rond\nom een rij te maken.","Laatste keer!\nBegin met een vierkant\nte verschuiven.","Gebruik nu de speciale paarse bal\nom de kleur van de normale\nbal te veranderen.\nDit is de laatste rij van de tutorial.","","Dit is een schroef.\nHet vak waar je deze plaats kan niet meer schuiven\ntot je de schroef in een rij wegknalt.","Dit is een bom.\nMaak er een rij mee voor de timer op 0 komt te staan.\nAls dat niet lukt, eindigt het spel.","Druk op het icoon om een tweede Defuse burst kopen.\nOf schenk een vriend een Super Start burst en je\nkrijgt de tweede Defuse GRATIS!" ,"" }, 
		new String[] {"", "", "Ziehe den Ball unter\nden blinkenden Bereich.", "Jedes mal, wenn du einen\nBall ziehst, musst du auch\nein Quadrat schieben.","Du musst nicht mit jedem Zug\neine Reihe sprengen. Ziehe jetzt\neinfach einen weiteren Ball ins Spiel.","Quadrate können sich gegenseitig\nschieben. Schiebe die gesamte\nuntere Reihe nach rechts.","Je mehr Bälle im Spiel sind,\ndesto mehr Möglichkeiten ergeben\nsich. Ziehe einen weiteren Ball.","Durch das bewegen der Quadrate\nkannst du außerdem eine Reihe\nvorbereiten. Schiebe ein Quadrat.","Es liegt jetzt ganz bei dir!\nVergiss nicht, es ist vollkommen in\nOrdnung, erst mal nur Bälle zu\nplatzieren und Reihen zu bilden.","Je mehr Bälle im Spiel sind,\ndesto mehr Möglichkeiten ergeben\nsich. Ziehe einen weiteren Ball.","Durch das bewegen der Quadrate\nkannst du außerdem eine Reihe vorbereiten.\nSchiebe ein quadrat.","Ziehe einen Ball.\nDas ziel ist es, eine reihe\naus fünf bällen zu sprengen.","Schiebe ein Quadrat.\nVergiss nicht, das Ziel ist es, eine\nReihe aus fünf Bällen zu sprengen.","Ein Quadrat kann im nächsten\nZug nicht zurückgeschoben werden,\nwenn es bewegt wurde.","Du kannst nur die Farbe von\nregulären Bällen ändern.","Boom!\nWeiter, ziehe noch einen Ball.","Boom!\nWeiter, noch ein Quadrat schieben.","Super! Jetzt\nnoch einen Ball ziehen.","Super! Jetzt\nschiebe noch ein Quadrat.","Du hast den bogen raus!\nJetzt ziehe noch einen Ball.","Du hast den bogen raus!\nJetzt schiebe noch ein Quadrat.","","","","Wenn du eine Reihe sprengst, erscheinen\nSpezialbälle im Zentrum der Reihe.\nDiese Bälle haben bestimmte Fähigkeiten.\nSprenge so eine Reihe und sieh, was passiert.","Verwende einen gelben Spezialball,\num ein Quadrat zu drehen. Tippe auf\nden Spezialball, um ihn zu verwenden,\ndrücke und drehe dann den regulären Ball.","Verwende einen violetten Spezialball, um die\nFarbe eines regulären Ball zu ändern. Tippe\nauf den Spezialball, um ihn zu verwenden\n und tippe dann auf den regulären Ball.","Verwende diesen Spezialball\nund drehe das Quadrat,\num eine Reihe zu sprengen.","Gleich geschafft!\nZuerst, schiebe das Quadrat.","Tippe jetzt auf den violetten\nSpezialball und ändere die Farbe\ndes regulären Ball, um die letzte\nTutorial-Reihe zu sprengen.","","Das ist eine Schraube. Das Quadrat, auf dem du\nsie platzierst, lässt sich nicht mehr bewegen. Spreng die\nSchraube mit einer Reihe, um das Quadrat zu lösen.","Das ist eine Bombe. Sprenge sie mit einer\n Reihe, bevor der Timer abläuft\n– sonst heißt es: Game Over.","",""}, 
		new String[] {"", "", "Arrastra la bola de abajo\nhasta la zona que parpadea.", "Cada vez que arrastras una bola,\ndebes deslizar un cuadrado también.","No hace falta que explotes una\nfila en cada turno. Ahora arrastra\notra bola hasta el juego.","Los cuadrados se pueden empujar\nentre sí. Empuja a la derecha\ntoda la fila de abajo.","A medida que coloques más bolas,\nirás creando más opciones.\nArrastra otra bola.","Cuando mueves los cuadrados\ntambién estas creando una fila.\nDesliza un cuadrado.","Ahora todo está en tus manos.\nRecuerda, está BIEN colocar las\nbolas para empezar a construir filas.\nArrastra otra bola.","A medida que coloques más bolas,\nirás creando más opciones.\nArrastra otra bola.","Cuando mueves los cuadrados\ntambién estas creando una fila.\nDesliza un cuadrado.","Arrastra una bola.\nRecuerda, tu objetivo es hacer\nexplotar filas de cinco bolas.","Desliza un cuadrado.\nRecuerda, tu objetivo es hacer\nexplotar filas de cinco bolas.","No puedes deslizar un cuadrado\na su antiguo sitio en el\nsiguiente turno.","Sólo puedes cambiar el\ncolor de las bolas regulares.","Pum. Adelante,\narrastra otra bola..","Pum. Adelante,\ndesliza otro cuadrado.","Bien. Adelante,\ndesliza otro cuadrado.","Bien. Ahora,\ndesliza otro cuadrado.","Ya lo tienes.\nAhora, arrastra otra bola.","Ya lo tienes.\nAhora, desliza otro cuadrado.","","","","Explota una fila y las bolas especiales\naparecerán en el centro de la fila.\nEstas bolas tendrán una habilidad.\nExplota una fila para ver qué sucede.","Utiliza una bola amarilla especial\npara girar cualquier cuadrado.\nTócala para utilizarla, luego\npulsa y gira la bola regular.","Utiliza una bola violeta especial\npara cambiar el color de cualquier\nbola regular. Tócala para utilizarla,\nluego pulsa la bola regular.","Utiliza esta bola especial\ny gira el cuadrado para\nexplotar una fila.","Ultimo.\nPrimero, desliza el cuadrado.","Ahora, toca la bola violeta\nespecial para cambiar el color de\nla bola regular y hacer explotar\nla última fila del tutorial.","","Este es un tornillo. Hará que el\ncuadrado que coloques no se pueda mover.\nExplota el tornillo en una fila para liberar el cuadrado.","Esta es una bomba. Explótalo en una\nfila antes de que se agote el tiempo.\nSi no lo haces, se acaba el juego.","",""}
	};

	/// <summary>
	/// On-screen help captions, in three groups read through HelpText1, HelpText2 and HelpText3.
	/// Within each group, position k names the same screen element in every language.
	/// </summary>
	private static readonly string[][] helpText1 = {
		new String[] {"These are your power-ups. Tap to\nselect/deselect or see it's description.", "Menu","Missions", "Play"}, 
		new String[] {"Dit zijn je power-ups. Tap ze om te\naan/uit te zetten en uitleg te zien.", "Menu","Missies", "Spelen"}, 
		new String[] {"Dies sind deine Power-Ups.\nTippen, um die Beschreibung zu sehen.", "Menü","Missionen", "Spielen"},
		new String[] {"Estos son tus potenciadores. Tócalos para\nactivar/desactivar o ver su descripción.", "Menú","Misiones", "Jugar"}
	};

	/// <summary>
	/// Second help group: six captions per row, each with explicit line breaks that differ by
	/// translation.
	/// </summary>
	private static readonly string[][] helpText2 = {
		new String[] {"The multiplier rises\nif you keep blasting rows.\nKeep it up!", "The Missions screen.\nThe dots represent your\nmission status.", "Your total score this round.\nA high multiplier results\nin impressive high scores!", "The ball bar shows how\nmany balls you have left.\nUse them wisely!",  "Next ball zone.\nTap & drag the next ball\ninto the playing field.", "Equip up to 6 boosts\nin the boost screen.\nTheir use is unlimited."}, 
		new String[] {"De Multiplier gaat omhoog\nals je rijen blijft maken.\nBlijven doorgaan!", "Het Missie scherm.\nDe stippen geven\nje status weer.", "Je totale score deze ronde.\nEen hoge Multiplier\nkan je helpen om hoge\nscores te behalen!", "De ballenlijn toont\nhoeveel ballen je nog hebt.\nDenk er goed over na!",  "Volgende bal zone.\nSleep de volgende bal\nin het spel.", "Selecteer tot 6 Boosts\nin het Boost scherm.\nZe blijven steeds werken."}, 
		new String[] {"Der Multiplikator steigt,\n solange du Reihen sprengst.\nImmer dranbleiben!", "Der Missionsbildschirm.\nDie Punkte repräsentieren\ndeinen Missionsstatus.", "Deine Gesamtpunktzahl in\ndieser Runde. Ein hoher\nMultiplikator führt zu\nbeeindruckenden Highscores!", "Der Ball-Balken zeigt an, wie\nviele Bälle dir noch bleiben.\nNutze sie sinnvoll!",  "Bereich für den nächsten Ball\nTippe und ziehe den nächsten\nball ins Spielfeld.", "Aktiviere bis zu 6 Booster\nin der Booster-Liste.\nDu kannst sie beliebig\noft benutzen."}, 
		new String[] {"El multiplicador aumenta\na medida que explotas filas.\nSigue así.", "La pantalla Misiones.\n Los puntos representan\nel estado de tu misión.", "Tu puntuación total en esta\nronda. Un multiplicador\nelevado produce unas puntuaciones\naltas impresionantes.", "La barra de bolas muestra\ncuántas bolas te quedan.\nUtiliza el tiempo\ncon sabiduría.",  "Zona de la próxima bola.\nToca y arrastra la siguiente\nbola hasta el\ncampo de juego.", "Puedes tener hasta 6\npotenciadores en la\npantalla Potenciadores.\nSu uso es ilimitado."}
	};

	/// <summary>
	/// Third help group. Position 2 embeds leaderboardType, so the service name matches the one in
	/// buttonLabels because both read the same field.
	/// </summary>
	private static readonly string[][] helpText3 = {
		new string[] {"Score", "% of Mission\ntier completed", "Connect to Facebook or\n" + leaderboardType + " to compare\nscores and missions.", "Return to\nMain menu", "Continue to\nBoost screen"}, 
		new string[] {"Score", "% van Missie-\ngroep behaald", "Verbind met Facebook of\n" + leaderboardType + " om scores\nen missies te vergelijken.","Terug naar\nhet Menu", "Ga naar het\nBoost scherm"}, 
		new string[] {"Punktzahl", "% der Missionsstufe\nabgeschlossen", "Mit Facebook & " + leaderboardType + "\nverbinden und Highscores oder\n Missionen vergleichen.", "Zurück zum\nHauptmenü", "Weiter zur\nBooster-Liste"},
		new string[] {"Puntuación", "% del nivel de la\nmisión realizado", "Conéctate a Facebook o\n" + leaderboardType + " para comparar\npuntuaciones y misiones.", "Volver al menú\nPrincipal", "Continuar a\npantalla\nPotenciadores"}
};

	/// <summary>
	/// Boost names, ten per row. Position k names the same boost in every language, and
	/// boostDescriptions uses the same positions. Some German and Spanish entries start with a tag
	/// in angle brackets, which is returned as part of the string.
	/// </summary>
	private static readonly string[][] boostTitles = {
		new string[] {"Unscrew", "Super Finish", "Bomb Defuse", "Rewind", "Super Start","10% Extra Score", "Extra Balls", "Multiplier Maximiser", "+1 Multiplier Cooldown", "x6 Multiplier"}, 
		new string[] {"Ontschroef", "Super Finish", "Bom Defuse", "Rewind", "Super Start","10% Hogere Score", "Extra Ballen", "Maximale Multiplier", "+1 Multiplier Cooldown", "x6 Multiplier"}, 
		new string[] {"Losschrauben", "Super-Abschluss", "Bombe entschärfen", "Wiederholen", "Super-Start","10% Bonuspunkte", "Extrabälle", "Multiplikator-Maximum", "<f1>+1 Multiplikator-Abklingzeit", "6x Multiplikator"},
		new string[] {"Destornillar","Súper final","Desactivación de bomba","Rebobinar","Súper comienzo","10% puntuación extra","Bolas extras","<f2>Maximizador del multiplicador","<f2>Enfriamiento del multiplicador +1","6x Multiplicador"}
	};

	/// <summary>
	/// Descriptions matched to boostTitles by position. Reordering one table means reordering the
	/// other in all four rows, or names and descriptions fall out of step.
	/// </summary>
	private static readonly string[][] boostDescriptions = {
		new string[] {"Lets you unscrew\n a screw ball.", "Special balls get blasted after\ngame over, adding to your final score.", "Lets you defuse a bomb.","Undo your last move.","Your game starts with\none special of each color.","Your score will be 10% higher", "Increases the amount\n of balls by 10.", "Blasting a row with 8 balls\nmaximizes your multipler.", "It takes two turns before\nthe multiplier downgrades.", "One more tier of multiplier\nbecomes available."}, 
		new string[] {"Hiermee kan je een schroefbal\nontschroeven.", "Alle speciale ballen ontploffen nadat het\nspel eindigt, en geven extra score.", "Hiermee kan je een bom\nonschadelijk maken.","Keer een beurt terug.","Het spel begint met een speciale bal\nvan elke kleur.","Krijg 10% extra punten bij je score.", "Verhoogt het aantal ballen met 10.", "Een rij van 8 ballen maken zet de\nMultiplier meteen op zijn maximum.", "Het duurt twee beurten\nvoor de Multiplier terug omlaag gaat.", "De Multiplier kan nog hoger gaan."}, 
		new string[] {"Löst einen\nSchrauben-Ball.", "Spezialbälle explodieren nach Spielende\nund werden zur Punktezahl addiert.", "Entschärft eine Bombe.","Den letzten Schritt zurücknehmen.","Das Spiel beginnt mit einem\nSpezialball jeder Farbe.", "Der Highscore wird\num 10% erhöht.", "Erhöht die Zahl\nder Bälle um 10.", "Eine Reihe mit 8 Bällen zu\nsprengen maximiert den Multiplikator.", "Nach zwei Zügen verringert\nsich der Multiplikator.", "Eine weitere Multiplikator-Stufe\nwird verfügbar."},
		new string[] {"Te permite destornillar\nuna bola atornillada.", "Las bolas especiales explotarán al\nfinal de la partida y sus puntos se\nagregarán a tu puntuación final.", "Te permite desactivar una bomba.","Deshacer tu último movimiento.","Tu partida empieza con una\nbola especial de cada color.","Obtienes una puntuación\n10% más alta", "Aumenta por 10 la\ncantidad de bolas.", "Hacer explotar una fila con 8 bolas\nmaximiza tu multiplicador.", "El multiplicador bajará de\nnivel después de dos turnos.", "Un nivel más del multiplicador\nestará disponible."}
	};

	/// <summary>
	/// General messages for the boost screen, four per row. Position 2 states a limit of six
	/// boosts. Nothing in this class enforces that limit; it is only text.
	/// </summary>
	private static readonly string[][] boostMessages = {
		new string[] {"Boosts", "You unlock a new boost\nevery day you play.", "You can use 6 boosts at most.\nDeselect one first.", "Select a boost to\nsee its description."}, 
		new string[] {"Boosts", "Je speelt elke dag\neen nieuwe Boost vrij.", "Je kan maar 6 Boosts selecteren.\nDe-selecteer eerst een andere.", "Selecteer een power-up\nom de beschrijving te zien."}, 
		new string[] {"Booster", "Wenn Sie jeden Tag spielen, wird jeden\ntag ein neuer Booster freigeschaltet.", "Es können höchstens 6 Booster\n eingesetzt werden. Bitte einen abwählen.", "Dies sind deine Power-Ups.\nTippe, um die\nBeschreibung zu sehen."},
		new string[] {"Potenciadores", "Desbloqueas un nuevo potenciador\ncada día que juegas.", "Puedes utilizar como máximo 6\npotenciadores. Desactiva uno primero.", "Selecciona un potenciador\npara ver su descripción."}
	};

	/// <summary>
	/// Mission goal text by mission position. Rows are long and are edited by hand. A mission
	/// position past the end of the current language's row comes back from GetText as an empty
	/// string, not an error, so a short row shows blank text rather than failing.
	/// </summary>
	private static readonly string[][] missionMessages = {
		new String[] {"Blast a horizontal row", "Slide 3 squares at once", "Blast a vertical row","Blast a diagonal row", "Blast a row containing a bomb", "Blast a row by sliding a square", "Blast a row containing a screw", "Blast a row of 6 yellow balls", "Blast a row by changing\nthe color of a ball", "Blast a row of 6 purple balls", "Blast a row by\nrotating a square", "Score 2.000 or higher", "Score 3.500 or higher", "Use 3 purple special balls\nin one game", "Blast 3 rows of six\nyellow balls in one game", "Blast 3 rows of six\npurple balls in one game", "Score 5.000", "Use 3 yellow special\nballs in one game", "Blast 10 rows in one game", "Score 6.500 or higher", "Blast a row of 7 purple balls", "Score 8.000 or higher", "Blast a row of 7 yellow balls", "Use an Unscrew boost", "Blast a row containing\na bomb and a screw", "Blast a bomb\nwith its timer on 1", "Get a x2 multiplier", "Blast 10 rows of 6 balls\nor more in one game", "Get a score of 10.000\nor higher", "Finish a game\nusing all 25 balls", "Use 10 purple special\nballs in one game", "Have 36 balls in play\nwithout blasting a row", "Use 5 Unscrews", "Finish 3 games in a row\nusing 25 balls", "Get a 3x multiplier", "Get a score of 12.000\nor higher", "Have less than 18 balls\nin play at one time", "Use 1 Defuse boost", "Create a yellow power square", "Create a purple power square", "Get a score of 14.000\nor higher", "Blast a row of 8 purple balls", "Blast a row of 8 yellow balls", "Get a score of 16.000\nor higher", "Make a 2x combo blast", "Have a purple and a yellow\npower square for one turn", "Use 1 Defuse and 1 Unscrew\nboost in one game", "Finish a game with 25 balls\nwithout using special balls", "Have less than 14 balls\nin play at one time", "Get a score of 18.000\nor higher", "Get a 4x multiplier", "Get a score of\n20.000 or higher", "Make a 3x combo blast", "Finish a game without\nclearing screw balls", "Get a 5x multiplier", "Blast balls with\nthe Super Finish boost", "Get a score of\n22.000 or higher", "Blast a row containing only\npurple special balls", "Hold a power square\nfor 3 turns ", "Blast a diagonal row of 8 balls", "Equip the Rewind boost", "Blast a row containing\nonly yellow special balls", "Get a 4x multiplier", "Start a game with\nthe Super Start boost", "Get a score of\n24.000 or higher", "Have less than 10 balls\nin play at one time", "Equip 6 boosts at once.", "Blast a row of\n6 special balls", "Create a yellow\nspecials power square", "Create a purple\nspecials power square", "Blast a row of 7 special balls", "Start a game with\nthe Extra Balls boost", "Make two 3x combo blast", "Get a score of\n26.000 or higher", "Finish a game using 35 balls", "Have 39 balls in play\nwithout blasting a row", "Get a score of\n28.000 or higher", "Start a game with the\n+1 Multiplier Cooldown boost", "Blast a diagonal row\nof 8 special balls", "Make a 4x combo blast", "Start a game with the\n+10% score boost", "Create an über power square", "Get a score of\n50.000 or higher", "Start a game with the\nMultiplier Maximizer boost", "Get a score of 100.000 or higher", "Start a game with\nthe 6x Multiplier boost", "Get a 6x multiplier", "Blast a row of 8 special balls", "Make a combo while\nhaving a 6x multiplier", "Get a score of\n200.000 or higher"}, 
		new string[] {"Maak een horizontale rij", "Verschuif 3 vierkanten\ntegelijk", "Maak een verticale rij","Maak een diagonale rij", "Maak een rij met een bom in", "Maak een rij door\neen vierkant te verschuiven", "Maak een rij\nmet een schroef in", "Maak een rij\nvan 6 gele ballen", "Maak een rij door de kleur\nvan een bal te veranderen", "Maak een rij\nvan 6 paarse ballen", "Maak een rij\ndoor een vierkant te draaien", "Behaal een score\nvan 2.000 of hoger", "Behaal een score\nvan 3.500 of hoger", "Gebruik 3 speciale paarse\nballen in 1 spel", "Maak 3 rijen van 6 gele\nballen in 1 spel", "Maak 3 rijen van 6 paarse\nballen in 1 spel", "Behaal een score\nvan 5.000 of hoger", "Gebruik 3 speciale\ngele ballen in 1 spel", "Maak 10 rijen in 1 spel", "Behaal een score\nvan 6.500 of hoger", "Maak een rij\nvan 7 paarse ballen", "Behaal een score\nvan 8.000 of hoger", "Maak een rij\nvan 7 gele ballen", "Gebruik een\nOntschroef Boost", "Maak een rij met een\nbom en een schroef", "Maak een rij met een\nbom met de timer op 1", "Behaal een x2 Multiplier", "Maak 10 rijen\nvan 6 ballen of meer\nin 1 spel", "Behaal een score\nvan 10.000 of hoger", "Beëindig een spel\nmet de Extra Ballen Boost", "Gebruik 10 paarse speciale\nballen in 1 spel", "Speel met 36 ballen\ntegelijk op het bord zonder\neen rij te maken", "Gebruik 5 Ontschroef Boosts", "Beëindig 3 games op rij\nwaarbij je alle\n25 beurten gebruikt", "Behaal een 3x Multiplier", "Behaal een score\nvan 12.000 of hoger", "Hou minder dan 18 ballen\nover op het bord", "Gebruik een Defuse Boost", "Creëer een gele\npower vierkant", "Creëer een paarse\npower vierkant", "Behaal een score\nvan 14.000 of hoger", "Maak een rij\nvan 8 paarse ballen", "Maak een rij\nvan 8 gele ballen", "Behaal een score\nvan 16.000 of hoger", "Behaal een\n2x combo blast", "Hou één beurt lang een paars\nen geel power vierkant", "Gebruik een Defuse en een\nOntschroef Boost in één spel", "Speel 25 beurten zonder\nspeciale ballen te gebruiken", "Hou minder dan 14 ballen\nover op het bord", "Behaal een score\nvan 18.000 of hoger", "Behaal een 4x multiplier", "Behaal een score\nvan 20.000 of hoger", "Behaal een 3x combo blast", "Beëindig een spel zonder\nschroefballen te verwijderen", "Behaal een 5x Multiplier", "Gebruik de\nSuper Finish Boost", "Behaal een score\nvan 22.000 of hoger", "Maak een rij met alleen\npaarse speciale ballen", "Behoud een power vierkant\nvoor 3 beurten", "Maak een diagonale rij\nvan 8 ballen", "Gebruik de Rewind Boost", "Maak een rij met alleen\ngele speciale ballen", "Behaal een\n4x Multiplier", "Start een spel met\nde Super Start Boost", "Behaal een score\nvan 24.000 of hoger", "Speel met een bord\nmet minder dan 10 ballen op", "Gebruik 6 Boosts\n in 1 spel", "Maak een rij van\n6 speciale ballen", "Creëer een power vierkant\nvan speciale gele ballen", "Creëer een power vierkant\nvan speciale paarse ballen", "Maak een rij van\n7 speciale ballen", "Start een spel met\nde Extra Ballen Boost", "Behaal twee 3x combo blasts", "Behaal een score\nvan 26.000 of hoger", "Beëindig een spel met\nde Extra Balls Boost", "Leg 39 ballen op het bord\nzonder een rij te maken", "Behaal een score\nvan 28.000 of hoger", "Start een spel met de\n+1 Multiplier Cooldown Boost", "Maak een diagonale rij\n van 8 speciale ballen", "Behaal een\n4x combo blast", "Start een spel met de\n+10% punten Boost", "Creëer een über\npower vierkant", "Behaal een score\nvan 50.000 of hoger", "Start een spel met de\nMaximale Multiplier Boost", "Behaal een score\nvan 100.000 of hoger", "Start een spel met\nde 6x Multiplier Boost", "Behaal een\n6x Multiplier", "Maak een rij van\n8 speciale ballen", "Maak een combo\ntijdens een 6x Multiplier", "Behaal een score\nvan 200.000 of hoger"}, 
		new String[] {"Sprenge eine\nhorizontale Reihe", "Schiebe 3 Quadrate auf einmal", "Sprenge eine vertikale Reihe","Sprenge eine diagonale Reihe", "Sprenge eine Reihe,\ndie eine Bombe enthält", "Sprenge eine Reihe, indem\ndu ein Quadrat verschiebst", "Sprenge eine Reihe,\ndie eine Schraube enthält", "Sprenge eine Reihe\naus 6 gelben Bällen", "Sprenge eine Reihe, indem du die\nFarbe eines Balls änderst", "Sprenge eine Reihe\naus 6 violetten Bällen", "Sprenge eine Reihe,\nindem du ein Quadrat drehst", "Erziele 2.000 Punkte\noder mehr", "Erziele 3.500 Punkte\noder mehr", "Benutze 3 violette\nSpezialbälle in einem Spiel", "Sprenge 3 Reihen aus 6 gelben\nBällen in einem Spiel", "Sprenge 3 Reihen aus 6 violetten\nBällen in einem Spiel", "Erziele 5.000 Punkte", "Benutze 3 gelbe Spezialbälle\nin einem Spiel", "Sprenge 10 Reihen\nin einem Spiel", "Erziele 6.500 Punkte\noder mehr", "Sprenge eine Reihe aus 7\nvioletten Bällen", "Erziele 8.000 Punkte\noder mehr", "Sprenge eine Reihe\naus 7 gelben Bällen", "Benutze einen\nLosschrauben-Booster", "Sprenge eine Reihe, die eine Bombe\nund eine Schraube enthält", "Sprenge eine Bombe,\nderen Timer '1' anzeigt", "Steigere den\nMultiplikator auf 2x", "Sprenge 10 Reihen aus 6 oder\nmehr Bällen in einem Spiel", "Erziele 10.000 Punkte\noder mehr", "Beende ein Spiel, indem du\nalle 25 Bälle einsetzt", "Benutze 10 violette\nBälle in einem Spiel", "Spiele mit 36 Bällen,\nohne eine Reihe zu sprengen", "Benutze 5\nLosschrauben-Booster", "Beende 3 Spiele am stück in\ndenen du alle 25 Bälle einsetzt", "Steigere den\nMultiplikator auf 3x", "Erziele 12.000 Punkte\noder mehr", "Spiele mit weniger als\n18 Bällen gleichzeitig", "Benutze einen\nEntschärfen-Booster", "Bilde ein\ngelbes Power-Quadrat", "Bilde ein violettes\nPower-Quadrat", "Erziele 14.000 Punkte\noder mehr", "Sprenge eine Reihe aus\n8 violetten Bällen", "Sprenge eine Reihe\naus 8 gelben Bällen", "Erziele 16.000 Punkte\noder mehr", "Sprenge eine 2x-Kombo", "Halte für einen Zug ein violettes\nund ein gelbes Power-Quadrat", "Benutze 1 Entschärfen und\n1 Losschrauben in eine Spiel", "Beende ein Spiel in dem du alle 25\nBälle aber keinen Spezialball einsetzt", "Spiele mit weniger als\n14 Bällen gleichzeitig", "Erziele 18.000 Punkte\noder mehr", "Steigere den\nMultiplikator auf 4x", "Erziele 20.000 Punkte\noder mehr", "Sprenge eine 3x-Kombo", "Beende ein Spiel ohne\nSchrauben-Bälle zu lösen", "Steigere den\nMultiplikator auf 5x", "Sprenge die Bälle mit einem\nSuper-Abschluss-Booster", "Erziele 22.000 Punkte\noder mehr", "Sprenge eine reihe, die nur aus\nvioletten spezialbällen besteht", "Halte ein Power-Quadrat\nfür 3 Züge", "Sprenge eine diagonale\nreihe aus 8 bällen", "Nimm den Wiederholen-Booster\nmit ins Spiel", "Sprenge eine reihe, die nur aus\ngelben spezialbällen besteht", "Steigere den\nMultiplikator auf 4x", "Beginne ein Spiel mit dem\nSuper-Start-Booster", "Erziele 24.000 Punkte\noder mehr", "Spiele mit weniger als\n10 bällen gleichzeitig", "Nimm 6 Booster gleichzeitig\nmit ins Spiel", "Sprenge eine Reihe aus\n6 Spezialbällen", "Bilde ein gelbes\nSpezial-Power-Quadrat", "Bilde ein violettes\nSpezial-Power-Quadrat", "Sprenge eine Reihe aus\n7 Spezialbällen", "Beginne ein Spiel mit\ndem Extraball-Booster", "Sprenge eine 3x-Kombo", "Erziele 26.000 Punkte\noder mehr", "Beende ein Spiel mit\n35 eingesetzten Bällen", "Spiele mit 39 Bällen,\nohne eine Reihe zu sprengen", "Erziele 28.000 Punkte\noder mehr", "Beginne ein Spiel mit dem\n+1 Multiplikator-Booster", "Sprenge eine diagonale\nReihe aus 8 spezialbällen", "Sprenge eine 4x-Kombo", "Beginne ein Spiel mit\ndem +10% Punkte-Booster", "Bilde ein Über-Power-Quadrat", "Erziele 50.000 Punkte\noder mehr", "Beginne ein Spiel mit dem\nMultiplikator-Maximum-Booster", "Erziele 100.000 Punkte\noder mehr", "Beginne ein Spiel mit dem\n6x-Multiplikator-Booster", "Steigere den\nMultiplikator auf 6x", "Sprenge eine Reihe aus\n8 Spezialbällen", "Schaffe eine Kombo während\neinem 6x Multiplikator", "Erziele 200.000 Punkte\noder mehr"},
		new String[] {"Explota una fila horizontal", "Desliza 3 cuadrados a la vez", "Explota una fila vertical","Explota una fila diagonal", "Explota una fila que\ncontenga una bomba", "Explota una fila deslizando\nun cuadrado", "Explota una fila que\ncontenga un tornillo", "Explota una fila de\n6 bolas amarillas", "Explota una fila cambiando\nel color de una bola", "Explota una fila de\n6 bolas violetas", "Explota una fila\ngirando un cuadrado", "Obtén 2.000 puntos o más", "Obtén 3.500 puntos o más", "Utiliza 3 bolas violetas\nespeciales en una partida", "Explota 3 filas de seis bolas\namarillas en una partida", "Explota 3 filas de seis bolas\nvioletas en una partida", "Obtén 5.000 puntos o más", "Utiliza 3 bolas amarillas\nespeciales en una partida", "Explota 10 filas en una partida", "Obtén 6.500 puntos o más", "Explota una fila de\n7 bolas violetas", "Obtén 8.000 puntos o más", "Explota una fila de\n7 bolas amarillas", "Utiliza un potenciador\nDestornillar", "Explota una fila que contenga\nuna bomba y un tornillo", "Explota una bomba con el\ntemporizador en 1", "Obtén un multiplicador 2x", "Explota 10 filas de\n6 bolas o más en una partida", "Obtén 10.000 puntos o más", "Termina una partida\nutilizando las 25 bolas", "Utiliza 10 bolas violetas\nespeciales en una partida", "Ten 36 bolas en juego\nsin explotar una fila", "Utiliza 5 destornilladores", "Termina 3 partidas seguidas\nutilizando 25 bolas", "Obtén un multiplicador 3x", "Obtén una puntuación\nde 12.000 o más", "Ten menos de 18 bolas\nen juego a la vez", "Utiliza 1 potenciador\nDesactivación", "Crea un cuadrado\npotente amarillo", "Crea un cuadrado\npotente violeta", "Obtén 14.000 puntos o más", "Explota una fila de\n8 bolas violetas", "Explota una fila de\n8 bolas amarillas", "Obtén 16.000 puntos o más", "Haz una explosión\nde combinación 2x", "Ten un cuadrado potente amarillo\ny otro violeta durante un turno", "Utiliza 1 Desactivación y\n1 Destornillar en una partida", "Termina una partida con 25 bolas\nsin utilizar las bolas especiales", "Ten menos de 14 bolas\nen juego a la vez", "Obtén 18.000 puntos o más", "Obtén un multiplicador 4x", "Obtén 20.000 puntos o más", "Haz una explosión\nde combinación 3x", "Termina una partida sin quitar\nlas bolas atornilladas", "Obtén un multiplicador 5x", "Explota las bolas con\nel potenciador Súper final", "Obtén 22.000 puntos o más", "Explota una fila que contenga\nsólo bolas violetas especiales", "Mantén un cuadrado potente\ndurante 3 turnos", "Explota una fila\ndiagonal de 8 bolas", "Equípate con el\npotenciador Rebobinar", "Explota una fila que contenga\nsólo bolas amarillas especiales", "Obtén un multiplicador 4x", "Empieza una partida con el\npotenciador Súper comienzo", "Obtén 24.000 puntos o más", "Ten menos de 10 bolas\nen juego a la vez", "Equípate con 6 potenciadores\nde una vez.", "Explota una fila de\n6 bolas especiales", "Crea un cuadrado potente\namarillo especial", "Crea un cuadrado potente\nvioleta especial", "Explota una fila de\n7 bolas especiales", "Empieza una partida con el\npotenciador Bolas extras", "Haz dos explosiones\nde combinación 3x", "Obtén 26.000 puntos o más", "Termina una partida\nutilizando 35 bolas", "Ten 39 bolas en juego sin\nexplotar una fila", "Obtén 28.000 puntos o más", "Empieza una partida con el potenciador\nEnfriamiento del multiplicador +1", "Explota una fila diagonal\nde 8 bolas especiales", "Haz una explosión\nde combinación 4x", "Empieza una partida con\nel potenciador 10%+ puntos", "Crea un súper\ncuadrado potente", "Obtén 50.000 puntos o más", "Empieza una partida con el potenciador\nMaximizador del multiplicador", "Obtén 100.000 puntos o más", "Empieza una partida con el\npotenciador Multiplicador 6x", "Obtén un multiplicador 6x", "Explota una fila de\n8 bolas especiales", "Crea una combinación mientras\ntienen un multiplicador 6x", "Obtén 200.000 puntos o más"}
	};

	/// <summary>
	/// Notification-style messages read through SystemMessages. Unlike the other tables this field
	/// is not readonly, so the outer array can be reassigned at run time. stringList keeps the
	/// array it captured during static initialization, so GetText would still return the old
	/// contents after such a reassignment.
	/// </summary>
	private static string[][] systemMessages = {
		new String[] {"Would you rate our game 5Stars in the App Store?","Get your BlastBall MAX boost!","Playing another a game today will unlock the Super Finish Boost.","Play one game today, and you'll unlock the Bomb Defuse boost! This is a game changer. Don't miss out!","Admit it, we all make a wrong move every now and then. Play now to get the Rewind boost! ","The Boost you'll unlock today will start every game with 2 special balls. Play now and claim it!","BlastBall MAX Boost six earns you 10% more score. Play now and claim it!","Now it's getting interesting. The next Boost gives you 10 extra balls each game. Unmissable!","The Multiplier Maximiser boost maxes out your multiplier when making one row of eight! Get it now = get massive scores!","Play now to unlock the Multiplier Cooldown boost. You're also one day away from BlastBall's ultimate boost. Keep it up!","Play now and become the true master. The 6x Multiplier is the key to being Nr 1."}, 
		new String[] {"Zou jij deze game een 5 sterren geven in de App Store?","Claim je BlastBall MAX boost!","Speel vandaag één game en unlock de Super Finish boost!","Speel vandaag één game en unlock de onmisbare Bomb Defuse boost!","Geef toe, iedereen maakt wel eens een foute zet. Speel nu en krijg de Rewind boost!","De boost die je vandaag krijgt laat je starten met 2 Special ballen. Speel nu en claim hem!","Boost Nr 6 geeft je 10% meer score bij elk game. Speel nu en claim hem!","7 dagen na elkaar gespeeld! Nu wordt het interessant! De +10 Extra Balls boost geeft je 10 extra ballen. Onmisbaar!","Maak één rij van acht, en de Multiplier Maximiser boost geeft jou meteen de hoogste multiplier! Mega scores in aantocht!","Speel vandaag en krijg de Multiplier Cooldown boost. Je bent ook één dag verwijderd van de ultieme BlastBall MAX boost! Volhouden!","Speel nu en wordt een echte BlastBall MAX meester. De 6x Multiplier is de sleutel tot ultiem succes."}, 
		new String[] {"Würdest du uns im App Store eine 5-Sterne-Bewertung geben?","BlastBall MAX","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den zweiten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den dritten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den vierten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den fünften Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den sechsten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den siebten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den achten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den neunten Booster frei.","Nicht vergessen: Spiele heute eine weitere Runde BlastBall MAX und schalte den zehnten Booster frei."},
		new String[] {"¿Calificarías nuestro juego con 5 estrellas en la App Store?","BlastBall MAX","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el segundo Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el tercer Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el cuarto Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el quinto Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el sexto Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el séptimo Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el octavo Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el noveno Impulso.","No lo olvides: si hoy juegas otra partida de BlastBall MAX, se desbloqueará el décimo Impulso."}
	};

	/// <summary>
	/// Filled by GetText whenever a label is passed. The Contains check keeps each label at most
	/// once, at the cost of a linear scan on every lookup that passes a label.
	/// </summary>
	private static List<aLanguageLabel> registeredLabels = new List<aLanguageLabel>();
	/// <summary>
	/// Filled only by RegisterButton, which does not check for duplicates. A button registered
	/// twice is notified twice on each language change.
	/// </summary>
	private static List<aLanguageButton> registeredButtons = new List<aLanguageButton>();
	/// <summary>
	/// Filled only by RegisterTexture, which likewise has no duplicate check. Entries remain until
	/// they compare equal to null during UpdateLabels.
	/// </summary>
	private static List<aLanguageTexture> registeredTextures = new List<aLanguageTexture>();

	/// <summary>
	/// Indexed by (int)StringType, so this order must match the enum exactly: ButtonLabels at 0
	/// reads buttonLabels, SystemMessages at 14 reads systemMessages. It captures the array
	/// references when it is initialized. It is declared after the tables because static
	/// initializers run in textual order, and placed before them it would hold nulls.
	/// </summary>
	private static readonly string[][][] stringList = {
		buttonLabels,
		menuLabels,
		imageTipTitles,
		imageTipMessages,
		overlayTitles,
		overlayMessages,
		tutorialMessages,
		helpText1,
		helpText2,
		helpText3,
		boostTitles,
		boostDescriptions,
		boostMessages,
		missionMessages,
		systemMessages
	};
	
	/// <summary>
	/// Getter and setter for the shared current language. GetText and GetTip read it on every call,
	/// so text fetched earlier does not change unless its holder is notified and asks again.
	/// </summary>
	public static Languages Language{
		get{
			return currentLanguage;
		}
		set{
			// The field is stored before UpdateLabels runs, so any callback that fetches text
			// during notification already gets the new language.
			currentLanguage = value;
			// There is no check for an unchanged value. Assigning the language that is already
			// current still notifies every registered label, button and texture.
			UpdateLabels();
		}
	}

	/// <summary>
	/// A non-null label is registered once, and from then on it is notified on every language
	/// change. Rows differ in length between languages; an index past the current row returns an
	/// empty string rather than throwing. A negative index, or a type or language outside the
	/// tables, still throws.
	/// </summary>
	public static string GetText(aLanguageLabel label, StringType type, int index){
		// Registration happens before the index check. A label is added even when its lookup
		// returns an empty string, and also when the type or language is out of range and the
		// lookup throws.
		if(label!=null && !registeredLabels.Contains(label)){
			registeredLabels.Add(label);
		}

		// Casting type and Language to int picks the table and the row. For example, MenuLabels
		// (1) with Dutch (1) and index 2 reads stringList[1][1][2], which is "Ballen geplaatst".
		// The bound compares against the current language's row only, so the same index can return
		// text in one language and an empty string in another.
		if(index<stringList[(int)type][(int)Language].Length){
			return stringList[(int)type][(int)Language][index];
		}else{
			return String.Empty;
		}
	}

	/// <summary>
	/// Lookup without registration. The returned string is a snapshot that will not be refreshed
	/// when the language changes.
	/// </summary>
	public static string GetText(StringType type, int index){
		return GetText(null, type, index);
	}

	/// <summary>
	/// index is an overlay id, the row of overlayButtons, and button is the slot, 0 or 1. It
	/// returns the caption in the current language, or null when that slot holds -1.
	/// </summary>
	public static string GetButtonText(int index, int button){
		// A two-dimensional array lookup: an index outside 0 to 23, or a button other than 0 or 1,
		// throws IndexOutOfRangeException.
		int textId = overlayButtons[index,button];
		// A negative id marks an absent button. Returning null rather than an empty string lets a
		// caller tell "no button" apart from a caption that happens to be empty.
		if(textId>=0){
			// null is passed as the label, so the caption is not registered and will not refresh
			// on a language change unless the caller fetches it again.
			return GetText(null, LanguageScript.StringType.ButtonLabels, textId);
		}else{
			return null;
		}
	}

	/// <summary>
	/// category is a row of tips, from 0 to 2. It returns one tip in the current language, chosen
	/// at random from that category, and never registers anything.
	/// </summary>
	public static string GetTip(int category){
		// Random.Range with int arguments excludes the upper bound, so tipId runs from 0 to
		// Length-1. Category 1 has six entries, so tipId is 0 to 5, and tipId 3 selects tip
		// position 5.
		int tipId = UnityEngine.Random.Range(0,tips[category].Length);
		// Indexes tipMessages directly, with no length check like GetText's. Every id in tips must
		// exist in every language row. With English, category 1 and tipId 3 return the tip about
		// pressing pause.
		return tipMessages[(int)Language][tips[category][tipId]];
	}

	/// <summary>
	/// Adds the button unconditionally; see registeredButtons for what happens with duplicates. A
	/// button must be registered this way to be notified, because GetButtonText does not register
	/// anything.
	/// </summary>
	public static void RegisterButton(aLanguageButton button){
		registeredButtons.Add(button);
	}

	/// <summary>
	/// Adds the texture unconditionally. Textures are only notified; this class holds no
	/// per-language images, so a texture's response to the call is up to the texture.
	/// </summary>
	public static void RegisterTexture(aLanguageTexture texture){
		registeredTextures.Add(texture);
	}
		
	/// <summary>
	/// Labels, then buttons, then textures are notified; destroyed ones are dropped first.
	/// </summary>
	private static void UpdateLabels(){
		// Entries that compare equal to null are removed before the loops, not inside them. A List
		// cannot be changed during foreach, and callbacks are never invoked on removed entries.
		registeredLabels.RemoveAll(l => l == null);
		registeredButtons.RemoveAll(b => b == null);
		registeredTextures.RemoveAll(t => t == null);
		// A callback that registers a new object in the list currently being walked would change
		// it during enumeration, which foreach rejects with InvalidOperationException. Fetching
		// text again through GetText with a label that is already registered adds nothing, so that
		// is allowed.
		foreach(aLanguageLabel aL in registeredLabels){
			aL.DidUpdateLanguage();
		}

		// Buttons are notified only after all labels have been notified, so a button callback
		// already sees every registered label refreshed.
		foreach(aLanguageButton aB in registeredButtons){
			aB.DidUpdateLanguage();
		}

		// Textures are notified last, after labels and buttons. Each texture receives the same
		// call, and Language already holds the new value.
		foreach(aLanguageTexture aT in registeredTextures){
			aT.DidUpdateLanguage();
		}
	}
}
