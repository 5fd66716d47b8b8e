/*
 * Runs the game's title screen as a small state machine keyed on the static step value. Awake
 * loads saved settings, best results and per-language strings, and Start sets up looping menu
 * music. Update reads touches only while the instructions page is shown, and OnGUI draws whichever
 * page step selects, changing step when a button is pressed. The pages are the main menu (0),
 * preferences (2), credits (3), instructions (4) and hall of fame (5). Choosing a race sets step
 * 10, which saves the car and lap counts; the following GUI pass, at step 11, loads the
 * "select_cars" scene. Layout scales through size, a whole number from 1 to 3 picked from screen
 * width, and fonts are indexed by size-1.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

	public Texture zelogo;
	public Texture splash;
	public Texture title;
	public Texture protitle;
	
	public Texture blacklayer;
	
	
	public Texture buttonTexture;
	public Texture buttonTextureSelected;
	/// <summary>
	/// One font per size level. OnGUI indexes these arrays with size-1, so each needs at least
	/// three entries to cover screens wider than 1600 pixels.
	/// </summary>
	public Font[] font0;
	public Font[] font1;
	
	/// <summary>
	/// Touch flags for the instructions page, each 0 or 1. Update clears and recomputes them every
	/// frame, and OnGUI reads them to pick the highlighted arrow and brake textures.
	/// </summary>
	private float left;
	private float right;
	private float brake;
	
	/// <summary>
	/// Saved results for 13 slots, loaded in Awake from PlayerPrefs keys "ranks0" to "ranks12" and
	/// "times0" to "times12". Slots 0 to 9 are shown as tracks and slots 10 to 12 as the three
	/// championships. A value of -1 marks a slot with no result, and the hall of fame shows a slot
	/// only when its rank is above 0.
	/// </summary>
	public static int[] ranks;
	public static float[] times;
	
	/// <summary>
	/// Read in Awake from a stored flag. When true, it raises totalcar to 8, draws the pro title
	/// overlay, and sets the bottom offset dec to 0 on the pages that use it.
	/// </summary>
	private bool upgraded = true;
	
	public Texture leftarrow;
	public Texture leftarrowhoover;
	public Texture rightarrow;
	public Texture rightarrowhoover;
	public Texture brakereverse;
	public Texture brakereversehoover;
	
	private float areaWidth;
	private float areaHeight;
	
	/// <summary>
	/// Current page of the menu. It is static and is reset to 0 in Start each time this script
	/// starts.
	/// </summary>
	private static int step;
	
	public  static int level = 0;



 	public static bool zik = true;
	public static bool soundfx = true;
	/// <summary>
	/// True when no music clip is assigned. While it is true, no AudioSource is created, playAudio
	/// and stopAudio do nothing, and the preferences page shows a memory notice in place of the
	/// music toggle.
	/// </summary>
	private bool mutesc = true;
	
	/// <summary>
	/// Race settings. ncar and nlap come from PlayerPrefs (default 4) and are edited by the
	/// preferences sliders; totalcar is 8 or 4 depending on upgraded.
	/// </summary>
	public static int ncar;
	public static int totalcar;
	public static int nlap;
	
	/// <summary>
	/// Raw slider outputs, which the preferences page rounds into ncar and nlap.
	/// </summary>
	private float sliderValue;
	private float sliderValue2;
	private float sliderValue3;
	
	private bool loaded = false;
	/// <summary>
	/// Screen height over 320. It sizes the menu area in Start and the exit button on page 1.
	/// </summary>
	private float ratio;
	
	private int nads = 0;
	private string os;
	
	private bool adenabled = false;
	private bool addone = false;
	
	public AudioClip muzik;	
	
	private string skinext;
	
	private GUIStyle buttonStyle;
	
	/// <summary>
	/// Created in Start only when a music clip is present, so it stays null whenever mutesc is
	/// true.
	/// </summary>
	private AudioSource source = null;
	
	private GameObject go;
	


	/////////////////// 
	// MULTI LANGUAGE
	
	public static int nlang = 10;
	/// <summary>
	/// Row of textes used for every label. Awake sets it from the system language to a value from 0
	/// to 5, falling back to 0 (English).
	/// </summary>
	public static int ilang = 1;
	/// <summary>
	/// Length of each language row. Rows hold 40 slots, while the assignments below fill indices 0
	/// to 35.
	/// </summary>
	private int nsentences = 40;
	
	/// <summary>
	/// Set by the main menu just before starting a race: false for the single-race button, true for
	/// the championship button.
	/// </summary>
	public static bool championship = false;
	
	/// <summary>
	/// Runs before Start, so the strings, saved results and settings are all ready before the first
	/// OnGUI pass.
	/// </summary>
	void Awake () {
		
		// The stored integer defaults to 1, so a device with no saved value counts as upgraded and
		// gets 8 cars.
		upgraded = PlayerPrefs.GetInt("arwx",1) == 1;
		if (upgraded == true) {
			totalcar = 8;
		} else {
			totalcar = 4;
		}
			
		// Only six system languages map to their own rows; any other language falls back to row 0.
		switch (Application.systemLanguage) {
		case SystemLanguage.English:
			ilang = 0;
			break;
		case SystemLanguage.French:
			ilang = 1;
			break;
		case SystemLanguage.Spanish:
			ilang = 2;
			break;
		case SystemLanguage.German:
			ilang = 3;
			break;
		case SystemLanguage.Portuguese:
			ilang = 4;
			break;
		case SystemLanguage.Italian:
			ilang = 5;
			break;
		default:
			ilang = 0;
			break;
		}		

		ranks = new int[13];
		times = new float[13];
		
		// A missing key yields -1 for both rank and time, which the hall of fame treats as no
		// result.
		for(int i = 0; i < 13; i++) {
			ranks[i] = PlayerPrefs.GetInt("ranks"+i,-1);
			times[i] = PlayerPrefs.GetFloat("times"+i,-1);
		}
		
		// Allocates all ten language rows up front so each row exists before strings are stored;
		// only rows 0 to 5 receive text below.
		textes = new string[nlang][];
		for(int i = 0; i < nlang; i++) {
			textes[i] = new string[nsentences];
		}
		rank = new int[13];
		time = new float[13];


		// Decided once, from the inspector-assigned clip. Start, playAudio, stopAudio and the
		// preferences page test this flag instead of the clip.
		mutesc = (muzik == null);
		
		
		
		//////// ENGLISH
		textes[0][0] = "play single lap";
		// Index meanings are shared by every language: 0 to 6 are menu buttons, 7 and 9 music
		// on/off, 8 loading, 10 and 11 sound fx on/off, 12 exit, 13 and 14 slider captions, 15 and
		// 16 upgrade text, 17 to 25 the nine instruction lines, 26 restore text, 27 to 29
		// leaderboard headers, 30 to 32 championship names, 33 total time, and 34 and 35 the
		// no-music notice.
		textes[0][1] = "play championships";
		textes[0][2] = "preferences";
		textes[0][3] = "instructions";
		textes[0][4] = "credits";
		textes[0][5] = "quit";
		textes[0][6] = "hall of fame";
		textes[0][7] = "music on";
		
		textes[0][8] = "loading";
		
		textes[0][9] = "music off";
		textes[0][10] = "sound fx on";
		textes[0][11] = "sound fx off";
		
		textes[0][12] = "exit";
		
		
		textes[0][13] = "number of cars in race";
		textes[0][14] = "number of laps to win";
		
		
		textes[0][15] = "If you enjoyed playing Turbo Skiddy Racing, please consider upgrading to the pro version. It is cheap ";
		textes[0][16] = " and you will get access to ten tracks (day and night), up to 8 vehicules simultenaously and 3 championships. Thank you.";
		
		
		
		
		textes[0][17] = "Your car accelerate automatically.";
		textes[0][18] = "You steer you car by pressing the arrow buttons.";
		textes[0][19] = "Pressing 'brake/reverse' will slow down you car,";
		textes[0][20] = "then make it going backward.";
		
		textes[0][21] = "You can press arrow buttons and 'brake/reverse' simultenaously.";
		
		textes[0][22] = "If you get off the road, try to immobilize your car,";
		textes[0][23] = "to get back on road automatically.";
		
		textes[0][24] = "Settings to many cars to race on";
		textes[0][25] = "lower-end devices might incur frame drop.";
		
		textes[0][26] = "To restore a previously bought pro version:";
		
		
		textes[0][27] = "TRACK";
		
		textes[0][28] = "RANK";
		textes[0][29] = "best lap";
		textes[0][30] = "day championship";
		textes[0][31] = "night championship";
		textes[0][32] = "DAY AND night championship";
		textes[0][33] = "total time";
		
		textes[0][34] = "Your device memory capacity";
		textes[0][35] = "doesn't allow to play music. Sorry.";
		
		
		
		//////// FRENCH
		textes[1][0] = "tour simple";
		textes[1][1] = "championnats";
		textes[1][2] = "preferences";
		textes[1][3] = "instructions";
		textes[1][4] = "auteurs";
		textes[1][5] = "quitter";
		textes[1][6] = "tableau d'honneur";
		textes[1][7] = "avec musique";
		
		textes[1][8] = "chargement";
		
		textes[1][9] = "sans musique";
		textes[1][10] = "avec sound fx";
		textes[1][11] = "sans sound fx";
		
		textes[1][12] = "exit";
		
		textes[1][13] = "nombre de voitures par course";
		textes[1][14] = "nombre de tour a parcourir";
		
		
		textes[1][15] = "Si vous avez apprecie jouer a Turbo Skiddy Racing, pensez a acheter la version pro. C'est pas cher ";
		textes[1][16] = "et vous aurez acces a 10 circuits (nuit et jour), jusqu'? 8 vehicules simultanes et 3 championnats. Merci.";
		
		
		
		textes[1][17] = "Votre voiture accelere automatiquement.";
		textes[1][18] = "Vous dirigez votre voitures en pressant les boutons en forme de fleche.";
		textes[1][19] = "Presser 'brake/reverse' ralentira votre voiture,";
		textes[1][20] = "puis aller en arriere.";
		
		textes[1][21] = "Vous pouvez presser les fleches et 'brake/reverse' en simultane.";
		
		textes[1][22] = "Si vous sortez de la route, essayez d'immobiliser votre vehicule";
		textes[1][23] = "afin de revenir sur la route automatiquement.";
		
		textes[1][24] = "Trop de voitures dans la meme course sur d'anciens systemes";
		textes[1][25] = "peut provoquer une animation de moins bonne qualite.";
		
		textes[1][26] = "Pour restaurer une version pro pr?alablement achetee:";
		
		
		
		textes[1][27] = "circuit";
		
		textes[1][28] = "rang";
		textes[1][29] = "meilleur tour";
		textes[1][30] = "championnat jour";
		textes[1][31] = "championnat nuit";
		textes[1][32] = "championnat jour et nuit";
		textes[1][33] = "temps cumule";
		
		textes[1][34] = "Les capacites memoire de votre systeme ne";
		textes[1][35] = "permettent pas de jouer de la musique. Desole.";
		
		
		//////// SPANISH
		textes[2][0] = "vuelta unica";
		textes[2][1] = "campeonatos";
		textes[2][2] = "preferencias";
		textes[2][3] = "instrucciones";
		textes[2][4] = "creditos";
		textes[2][5] = "salir";
		textes[2][6] = "salon de la fama";
		textes[2][7] = "musica";
		
		textes[2][8] = "cargando";
		
		textes[2][9] = "musica desac.";
		textes[2][10] = "efectos ac.";
		textes[2][11] = "efectos  desac.";
		
		textes[2][12] = "salir";
		
		textes[2][13] = "numero de coches en la carrera";
		textes[2][14] = "numero de vueltas para ganar";
		
		
		textes[2][15] = "Si te ha gustado jugar a 'Turbo Skiddy Racing', rogamos que te plantees adquirir la version pro. Es barata";
		textes[2][16] = " y tendras acceso a diez pistas (dia y noche), hasta 8 vehiculos simultaneamente y 3 campeonatos. Gracias!";
		

		
		textes[2][17] = "Tu coche acelera de forma automatica.";
		textes[2][18] = "Puedes girar el coche pulsando los botones de flecha.";
		textes[2][19] = "Al pulsar 'brake/reverse' se ralentizara tu coche,";
		textes[2][20] = "para finalmente hacerlo retroceder.";
		
		textes[2][21] = "Puedes pulsar los botones de flecha y 'brake/reverse' simultaneamente.";
		
		textes[2][22] = "Si te sales de la carretera, intenta inmovilizar tu vehiculo";
		textes[2][23] = "para volver a la ruta de forma automatica.";
		
		textes[2][24] = "Configurar muchos coches en la carrera en dispositivos";
		textes[2][25] = "de gama baja podria perjudicar al rendimiento del juego.";
		
		textes[2][26] = "Para restaurar una version pro previamente adquirida:";
		
		
		
		textes[2][27] = "PISTA";
		
		textes[2][28] = "POSICION";
		textes[2][29] = "mejor vuelta";
		textes[2][30] = "campeonato de dia";
		textes[2][31] = "campeonato por noche";
		textes[2][32] = "Campeonato de dia y noche";
		textes[2][33] = "tiempo total";
		
		textes[2][34] = "La capacidad de memoria de tu dispositivo";
		textes[2][35] = "no permite reproducir musica. Lo sentimos.";
		
		
		//////// GERMAN
		textes[3][0] = "Einzelrunde";
		textes[3][1] = "Meisterschaften";
		textes[3][2] = "Praferenzen";
		textes[3][3] = "Anweisungen";
		textes[3][4] = "Credits";
		textes[3][5] = "Beenden";
		textes[3][6] = "Ruhmeshalle";
		textes[3][7] = "Musik an";
		
		textes[3][8] = "Laden";
		
		textes[3][9] = "Musik aus";
		textes[3][10] = "Soundeffekte an";
		textes[3][11] = "Soundeffekte aus";
		
		textes[3][12] = "Beenden";
		
		textes[3][13] = "Autos im Rennen";
		textes[3][14] = "Runden zum Sieg";
		
		
		textes[3][15] = "Wenn dir 'Turbo Skiddy Racing' gefallen hat, dann upgrade zur billigen Pro-Version.";
		textes[3][16] = "Dort erwarten dich 10 Strecken (Tag und Nacht), bis zu 8 Fahrzeuge gleichzeitig und 3 Meisterschaften. Vielen Dank.";

		
		
		
		textes[3][17] = "Dein Auto beschleunigt automatisch.";
		textes[3][18] = "Lenke dein Auto mit den Pfeiltasten.";
		textes[3][19] = "Mit 'brake/reverse' bremst du dein Auto ab,";
		textes[3][20] = "dann fahrt es ruckwarts.";
		
		textes[3][21] = "Du kannst die Pfeiltasten und 'brake/reverse' gleichzeitig drucken. ";
		
		textes[3][22] = "Wenn du von der Strasse abkommst, versuche dein Auto anzuhalten,";
		textes[3][23] = "um automatisch wieder auf die Strasse zu kommen.";
		
		textes[3][24] = "Die Wahl zu vieler Autos in einem Rennen auf nicht so";
		textes[3][25] = "leistungsstarken Geraten kann zu Framedrops fuhren.";
		
		textes[3][26] = "So stellst du eine bereits gekaufte Pro-Version wieder her:";
		
		
		
		
		textes[3][27] = "STRECKE";
		
		textes[3][28] = "PLATZIERUNG";
		textes[3][29] = "Beste Runde";
		textes[3][30] = "Tag-Meisterschaft";
		textes[3][31] = "Nacht-Meisterschaft";
		textes[3][32] = "Tag und Nacht-Meisterschaft";
		textes[3][33] = "Gesamtzeit";
		
		textes[3][34] = "Die Speicherkapazitat deines Ger?tes reicht";
		textes[3][35] = "nicht aus, um Musik abzuspielen. Entschuldigung.";
				
		
		
		
		//////// PORTUGUESE
		textes[4][0] = "primeira volta";
		textes[4][1] = "campeonatos";
		textes[4][2] = "preferencias";
		textes[4][3] = "instrucoes";
		textes[4][4] = "creditos";
		textes[4][5] = "desistir";
		textes[4][6] = "galeria de vencedores";
		textes[4][7] = "musica ativada";
		
		textes[4][8] = "a carregar";
		
		textes[4][9] = "musica desativada";
		textes[4][10] = "FX ativados";
		textes[4][11] = "FX desativados";
		
		textes[4][12] = "sair";
		
		textes[4][13] = "numeros de carros em competicao";
		textes[4][14] = "numero de voltas para ganhar";
		
		textes[4][15] = "Se gostaste de jogar o 'Turbo Skiddy Racing', pensa em atualizar para a versao pro. e barata";
		textes[4][16] = "e teras acesso a 10 pistas (dia e noite), at? 8 veiculos em simultaneo e 3 campeonatos. Obrigado.";
		
		
		textes[4][17] = "O teu carro acelera automaticamente.";
		textes[4][18] = "Guias o teu carro premindo os botoes de direcao";
		textes[4][19] = "Premir 'brake/reverse' desacelera o carro,";
		textes[4][20] = "fazendo-o, de seguida, andar de marcha-atras.";
		
		textes[4][21] = "Podes premir os botoes de direcao e 'brake/reverse' simultaneamente.";
		
		textes[4][22] = "Se saires da estrada, tenta imobilizar o teu carro,";
		textes[4][23] = "para voltar a estrada automaticamente.";
		
		textes[4][24] = "A definicao de corrida com muitos carros pode afetar";
		textes[4][25] = "a performance em dispositivos de linha baixa.";
		
		textes[4][26] = "Para voltar a uma versao pro comprada anterior:";
		
		
		
		textes[4][27] = "PISTA";

		textes[4][28] = "POSIcaO";
		textes[4][29] = "melhor volta";
		textes[4][30] = "campeonato dia";
		textes[4][31] = "campeonato noite";
		textes[4][32] = "campeonato DIA E noite ";
		textes[4][33] = "tempo total";
		
		textes[4][34] = "A limitacao de memoria do teu dispositivo";
		textes[4][35] = "nao permite tocar musica. Lamento.";
		
		
		
		
		//////// ITALIAN
		textes[5][0] = "giro singolo";
		textes[5][1] = "campionati";
		textes[5][2] = "preferenze";
		textes[5][3] = "istruzioni";
		textes[5][4] = "crediti";
		textes[5][5] = "chiudi";
		textes[5][6] = "albo d'onore";
		textes[5][7] = "musica on";
		
		textes[5][8] = "in caricamento";
		
		textes[5][9] = "musica off";
		textes[5][10] = "suono fx on";
		textes[5][11] = "suono fx off";
		
		textes[5][12] = "esci";
		
		textes[5][13] = "numero di macchine in gara";
		textes[5][14] = "numero di giri per vincere";
		
		
		textes[5][15] = "Ti e piaciuto 'Turbo Skiddy Racing' Fai l'upgrade alla versione Pro, costa poco";
		textes[5][16] = "e avrai accesso a dieci piste (giorno e notte), potrai utilizzare fino a 8 veicoli simultaneamente e partecipare a 3 campionati. Grazie.";
		
		
		textes[5][17] = "Puoi accelerare automaticamente.";
		textes[5][18] = "Usa le freccette per sterzare.";
		textes[5][19] = "Tocca 'brake/reverse' per rallentare";
		textes[5][20] = "e poi andare all'indietro.";
		
		textes[5][21] = "Puoi usare le freccette e 'brake/reverse' simultaneamente";
		
		textes[5][22] = "Se vai fuori strada, cerca di far fermare la macchina";
		textes[5][23] = "per ritornare automaticamente in pista.";
		
		textes[5][24] = "Se le prestazioni del tuo dispositivo non sono elevate e usi troppe macchine";
		textes[5][25] = "simultaneamente, potresti avere problemi di immagine.";
		
		textes[5][26] = "Per ripristinare a una versione pro precedentemente acquistata:";
		
		
		textes[5][27] = "PISTA";

		textes[5][28] = "RISULTATO";
		
		// Assignment order within a row does not matter. Slot 29, set just below, still supplies
		// this language's best-lap header.
		textes[5][30] = "giorno campionato";
		textes[5][31] = "notte campionato";
		textes[5][32] = "giorno e notte Campionato";
		textes[5][29] = "giro migliore";
		textes[5][33] = "tempo totale";
		
		textes[5][34] = "Siamo spiacenti, la capacita di memoria del";
		textes[5][35] = "tuo dispositivo non permette l'ascolto di musica.";
		
		
		
		// Whole-number UI scale from screen width. Widths up to 900 pixels give 1, 901 to 1600
		// give 2, and wider screens give 3. For example, a 1024-pixel-wide screen gives 2, so a
		// 147 by 38 button becomes 294 by 76 pixels.
		size = 1;
		if(Screen.width > 900) {size = 2;}
		if(Screen.width > 1600) {size = 3;}
		
		
		
		// The sliders start from the saved values. These are written back to PlayerPrefs only when
		// a race is started at step 10.
		nlap = PlayerPrefs.GetInt("nlap",4);
		ncar = PlayerPrefs.GetInt("ncar",4);
		sliderValue = ncar;
		sliderValue2 = nlap;
		
		
	}
	
	/// <summary>
	/// Starts the looping clip only if a source exists and music is enabled. mutesc is tested
	/// first, so source is not touched when it is null.
	/// </summary>
	void playAudio() {
		if(mutesc == false && zik) {
			source.Play();
		}
	}
	
	/// <summary>
	/// Stops playback only if there is a source and it is currently playing.
	/// </summary>
	void stopAudio() {
		if(mutesc == false && source.isPlaying) {
			source.Stop();
		}
	}
	
	void Start () {
		
			Debug.Log("iPhoneVersion:"+os);
			// Both operands are integers, so the quotient is whole before it becomes a float. A
			// 480-pixel-tall screen gives 1, and a 768-pixel-tall screen gives 2.
			ratio = Screen.height / 320;
			
			areaWidth = 240*ratio;
			areaHeight = 300*ratio;
	
			step = 0;
			
			loaded = false;
			
			// The source loops the clip. The music and sound preferences are read from PlayerPrefs
			// only on this branch, so without a clip zik and soundfx keep their static values.
			if(mutesc == false) {
				source = gameObject.AddComponent("AudioSource") as AudioSource;
				source.clip = muzik;
				source.loop = true;
				source.playOnAwake = true;
				source.volume = 3.0f;
				
				zik = (PlayerPrefs.GetInt("zik",1) == 1);
				soundfx = (PlayerPrefs.GetInt("soundfx",1) == 1);
				
				playAudio();
			}
		
	}
	
	
	/////////////// MULTI LANGUAGE
	private int size;
	private string[][] textes;
	public static int[] rank;
	public static float[] time;
	
	/// <summary>
	/// Acts only on the instructions page, turning active touches into the left, right and brake
	/// flags that OnGUI uses to highlight the demo controls.
	/// </summary>
	void Update () {
		
		if(step == 4) {
			
			// Bottom offset in size units, computed the same way in OnGUI. It is 50 by default, 66
			// when the width is a multiple of 1024, and 0 when upgraded; the upgraded test comes
			// last, so it wins.
			int dec = 50;
			if(Screen.width % 1024 == 0) {dec = 66;}
			if(upgraded == true) {dec = 0;}
			
			
			// Cleared every frame, so a flag stays at 1 only while a finger is held in its zone.
			left = 0;
			right = 0;
			brake = 0;
			
			foreach(Touch touch in Input.touches) {
			   // Ended and cancelled touches are skipped, so lifting a finger removes the
			   // highlight on the next frame.
			   if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
					 
					////////////////
				    ///  LEFT:
					if(touch.position.x < 80*size) {
						if(touch.position.y > Screen.height/2-40*size) {
							if(touch.position.y < Screen.height/2+40*size) {
								left = 1;
							}
						}
					}					 
					
					
					////////////////
					///  RIGHT:
					if(touch.position.x > Screen.width-80*size) {
						if(touch.position.y > Screen.height/2-40*size) {
							if(touch.position.y < Screen.height/2+40*size) {
								right = 1;
							}
						}
					}
					
					////////////////
					///  BRAKE:
					if(touch.position.x > 70*size) {
						if(touch.position.x < 160*size) {
							if(touch.position.y < 60*size+dec*size) {
								brake = 1;
							}
						}
					}
					
					if(touch.position.x > Screen.width-160*size) {
						if(touch.position.x < Screen.width-70*size) {
							if(touch.position.y < 60*size+dec*size) {
								brake = 1;
							}
						}
					}
					
			   }
			}
			
		}
		
	}		 
	
	/// <summary>
	/// Unity calls this for each GUI event, possibly several times a frame. Each call redraws the
	/// current page and handles button presses in the same pass, and a change to step takes effect
	/// on the next call.
	/// </summary>
	void OnGUI () {
	
		// Scales against a 2048 by 1536 reference. Taking the larger axis scale makes the splash
		// cover the whole screen and crop the other axis. For 1280 by 720, scaleX is 0.625 and
		// scaleY about 0.469, so the splash is 1280 by 960 with 120 pixels cut off above and
		// below.
		float scaleX = (Screen.width/2048.0f);
		float scaleY = (Screen.height/1536.0f);
		float scaleMax = (scaleX > scaleY)?scaleX:scaleY;
			
		// Height-only scale for the square 1024-unit logo drawn at step -10.
		float scaleX4 = (Screen.height/1024.0f);	
		
		
		
		if(step == 6 || step == 10 || step == 0) {
			GUI.DrawTexture(new Rect((Screen.width/2)-2048*scaleMax/2, (Screen.height/2)-1536*scaleMax/2, 2048*scaleMax, 1536*scaleMax),splash,ScaleMode.StretchToFill,false,0);	
		}
		
		if(step == 0) {
			// The title is drawn 2048 units square, starting just above the top edge. The pro
			// overlay sits 1630 units in from the title's left edge and is drawn only when
			// upgraded.
			GUI.DrawTexture(new Rect((Screen.width/2)-2048*scaleMax/2, -10*scaleMax, 2048*scaleMax, 2048*scaleMax),title,ScaleMode.StretchToFill,true,0);	
			if(upgraded == true) {
				GUI.DrawTexture(new Rect((Screen.width/2)-2048*scaleMax/2+1630*scaleMax, 40*scaleMax, 256*scaleMax, 256*scaleMax),protitle,ScaleMode.StretchToFill,true,0);	
			}
		} else {
		
			if(step == -10) {
				GUI.DrawTexture(new Rect((Screen.width/2)-1024*scaleX4/2, (Screen.height/2)-1024*scaleX4/2, 1024*scaleX4, 1024*scaleX4),zelogo,ScaleMode.StretchToFill,false,0);	
			} else {
				
				GUI.DrawTexture(new Rect((Screen.width/2)-2048*scaleMax/2, (Screen.height/2)-1536*scaleMax/2, 2048*scaleMax, 1536*scaleMax),splash,ScaleMode.StretchToFill,false,0);	
				
				// Pages with step below 10 get the blacklayer texture laid over the splash. Its
				// square size comes from scaleX alone.
				if(step < 10) {
					
					GUI.DrawTexture(new Rect((Screen.width/2)-2048*scaleX/2, (Screen.height/2)-2048*scaleX/2, 2048*scaleX, 2048*scaleX),blacklayer,ScaleMode.StretchToFill,true,0);	
				}
			}
		}
		
		
		float x = Screen.width * 0.5f - areaWidth * 0.5f;
    	float y = Screen.height *0.5f-areaHeight *0.5f + 50;
	
		
		// Styles are rebuilt on every OnGUI call, and the font follows size through font0[size-1].
		GUIStyle textStyle = new GUIStyle();
			textStyle.font = font0[size-1];
			textStyle.normal.textColor = Color.red;
			textStyle.alignment= TextAnchor.MiddleCenter;
		GUIStyle textStyle2 = new GUIStyle();
			textStyle2.font = font0[size-1];
			textStyle2.normal.textColor = Color.yellow;
			textStyle2.alignment= TextAnchor.MiddleCenter;
		
		
		
	
		// The thumb and track styles are scaled by size so the preferences sliders match the rest
		// of the layout.
		GUIStyle sliderStyle = new GUIStyle(GUI.skin.horizontalSliderThumb);
		sliderStyle.contentOffset = new Vector2(0,4*size);
		sliderStyle.fixedHeight = 13*size;
		sliderStyle.fixedWidth = 200*size;
		
		GUIStyle sliderStyle2 = new GUIStyle(GUI.skin.horizontalSlider);
		sliderStyle2.fixedHeight = 15*size;
		sliderStyle2.fixedWidth = 15*size;
			sliderStyle2.padding = new RectOffset();
			sliderStyle2.contentOffset = new Vector2();
		
		// Padding and offset are cleared so the button texture fills its rectangle. Each button is
		// then followed by a label with the same rectangle, which draws the localized text on top.
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
			buttonStyle.padding = new RectOffset();
			buttonStyle.contentOffset = new Vector2();
		
		//////////////////// MAIN MENU ///////////////////
		if(step == 0) {
			int dec = 50;
			if(Screen.width % 1024 == 0) {dec = 66;}
			if(upgraded == true) {dec = 0;}
			
			// Three rows of paired buttons start here and step down by 43*size each. For size 2 on
			// a 1024 by 768 screen that is not upgraded, dec is 66, so cy starts at 768-258-132 =
			// 378.
			int cy = Screen.height - 129*size - dec*size;
			
			// Both race buttons go through step 10; only the championship flag differs.
			if(GUI.Button(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				championship = false;
				step = 10;
			}
			GUI.Label(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), textes[ilang][0], textStyle2);
			
			if(GUI.Button(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				championship = true;
				step = 10;	
			}
			GUI.Label(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), textes[ilang][1], textStyle2);
	
		
			cy += 43*size;
			if(GUI.Button(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 2;
			}
			GUI.Label(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), textes[ilang][2], textStyle2);
	
			if(GUI.Button(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 4;
			}
			GUI.Label(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), textes[ilang][3], textStyle2);
	
			cy += 43*size;
			if(GUI.Button(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 5;
			}
			GUI.Label(new Rect(Screen.width - 300*size, cy, 147*size, 38*size), textes[ilang][6], textStyle2);
	
			if(GUI.Button(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 3;
			}
			GUI.Label(new Rect(Screen.width - 150*size, cy, 147*size, 38*size), textes[ilang][4], textStyle2);
	
			bool demo = true;
			if(demo) {
				// The quit button sits at the left edge, on the bottom row of the menu.
				if(GUI.Button(new Rect(3*size, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
					Application.Quit();
				}
				GUI.Label(new Rect(3*size, cy, 147*size, 38*size), textes[ilang][5], textStyle2);
			}
			
			

		}
		
		if(step == 1) {
			// Page 1 uses automatic GUILayout placement and only offers a way back to the main
			// menu.
			if(GUILayout.Button("Exit", GUILayout.Width(180*ratio), GUILayout.Height(30*ratio))) {
				step = 0;
			}
		}
	
		
		/////// PREFERENCES /////////////////////
		if(step == 2) {
			GUIStyle textStyle4 = new GUIStyle();
				textStyle4.font = font1[size-1];
				textStyle4.normal.textColor = Color.white;
				textStyle4.alignment= TextAnchor.MiddleCenter;
			
			int cy = 30*size;
			// The caption shows the rounded slider value, so it matches the whole number stored
			// into ncar below.
			GUI.Label(new Rect((Screen.width/2)-400*size/2,cy,400*size,38*size), textes[ilang][13]+": "+Mathf.Round(sliderValue),textStyle2);
		
			cy += 35*size;
				// The slider is fed ncar rather than sliderValue, and its result is rounded
				// straight back into ncar. This keeps ncar a whole number within 2 to 8 once the
				// slider has run (1 to 10 for laps below); for example, a drag to 5.6 stores 6.
				sliderValue = GUI.HorizontalSlider(new Rect((Screen.width/2)-200*size/2,cy,200*size,15*size),ncar, 2, 8, sliderStyle, sliderStyle2);
					
			cy += 20*size;
			ncar = (int)Mathf.Round(sliderValue);
			
			
		
			GUI.Label(new Rect((Screen.width/2)-400*size/2,cy,400*size,38*size), textes[ilang][14]+": "+Mathf.Round(sliderValue2),textStyle2);
		
			cy += 35*size;
			sliderValue2 = GUI.HorizontalSlider(new Rect((Screen.width/2)-200*size/2,cy,200*size,15*size),nlap, 1, 10, sliderStyle, sliderStyle2);
					
			cy += 20*size;
			nlap = (int)Mathf.Round(sliderValue2);
					
					
			// Sets the background tint for every GUI element drawn after this point in the current
			// pass.
			GUI.backgroundColor = Color.black;
			
			
			
			
			// With a clip, the button shows the current music state and flips it, saving the
			// choice to PlayerPrefs and starting or stopping the source at once. Without a clip,
			// two lines explain that music is unavailable.
			if(mutesc == false) {
				if(zik) {
					if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
						zik = false;
						PlayerPrefs.SetInt("zik",0);
						stopAudio();
					}
					GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][7], textStyle2);
					
				} else {
					if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
						zik = true;
						PlayerPrefs.SetInt("zik",1);
						playAudio();
					}
					GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][9], textStyle2);
				}
			} else {
				// The -8 and +16 offsets on these two lines are in pixels, not size units.
				GUI.Label(new Rect((Screen.width/2)-480*size/2, cy-8, 480*size, 24*size), textes[ilang][34], textStyle4);
				GUI.Label(new Rect((Screen.width/2)-480*size/2, cy+16, 480*size, 24*size), textes[ilang][35], textStyle4);
			}
		
			cy += 45*size;
			// The sound effects toggle flips the static soundfx and saves it to PlayerPrefs at
			// once.
			if(soundfx) {
				
				if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
					PlayerPrefs.SetInt("soundfx",0);
					soundfx = false;
				}
				GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][10], textStyle2);
				
			} else {
				if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
					soundfx = true;
					PlayerPrefs.SetInt("soundfx",1);
				}
				GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][11], textStyle2);
			}
			
			
		
			cy += 45*size;
			if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 0;
			}
			GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][12], textStyle2);
		
		}
		
		
		/////// INSTRUCTIONS /////////////////////
		if(step == 4) {
			
			GUIStyle textStyle4 = new GUIStyle();
				textStyle4.fontStyle = FontStyle.Bold;
				textStyle4.font = font1[size-1];
				textStyle4.normal.textColor = Color.white;
				textStyle4.alignment = TextAnchor.MiddleCenter;
			
			int cy = 5*size;
			
			// Draws the nine instruction lines, indices 17 to 25, spaced 20*size apart.
			for(int i = 0; i < 9; i++) {
				GUI.Label(new Rect((Screen.width/2)-420*size/2,cy,420*size,20*size), textes[ilang][17+i], textStyle4);
				cy += 20*size;	
			}
			
			
			
			int dec = 50;
			if(Screen.width % 1024 == 0) {dec = 66;}
			if(upgraded == true) {dec = 0;}
			// The back button sits 100*size plus the bottom offset above the bottom edge.
			cy = Screen.height - 100*size - dec*size;
			if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 0;
			}
			GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][12], textStyle2);
		
			
			// The arrow and brake graphics are drawn where Update's touch zones lie. Each switches
			// to its highlighted texture while its flag is 1, so the page responds live to the
			// race controls.
			if(left == 1) {
				GUI.DrawTexture(new Rect(10*size, (Screen.height/2)-30*size, 60*size, 60*size),leftarrowhoover,ScaleMode.StretchToFill,true,0);
			} else {
				GUI.DrawTexture(new Rect(10*size, (Screen.height/2)-30*size, 60*size, 60*size),leftarrow,ScaleMode.StretchToFill,true,0);
			}
			if(right == 1) {
				GUI.DrawTexture(new Rect(Screen.width-70*size, (Screen.height/2)-30*size, 60*size, 60*size),rightarrowhoover,ScaleMode.StretchToFill,true,0);
			} else {
				GUI.DrawTexture(new Rect(Screen.width-70*size, (Screen.height/2)-30*size, 60*size, 60*size),rightarrow,ScaleMode.StretchToFill,true,0);
			}
			
			if(brake == 1) {
				GUI.DrawTexture(new Rect(80*size, Screen.height-60*size-dec*size, 70*size, 50*size),brakereversehoover,ScaleMode.StretchToFill,true,0);
				GUI.DrawTexture(new Rect(Screen.width-150*size, Screen.height-60*size-dec*size, 70*size, 50*size),brakereversehoover,ScaleMode.StretchToFill,true,0);
			} else {
				GUI.DrawTexture(new Rect(80*size, Screen.height-60*size-dec*size, 70*size, 50*size),brakereverse,ScaleMode.StretchToFill,true,0);
				GUI.DrawTexture(new Rect(Screen.width-150*size, Screen.height-60*size-dec*size, 70*size, 50*size),brakereverse,ScaleMode.StretchToFill,true,0);
			}
			
			
			
		}
		
		
		
		if(step == 5) {
			int dec = 50;
			if(Screen.width % 1024 == 0) {dec = 66;}
			if(upgraded == true) {dec = 0;}
			
			dec = 50;
			
			//////// LEADERBOARD ///////////
			GUIStyle textStyle4 = new GUIStyle();
			textStyle4.font = font1[size-1];
			textStyle4.normal.textColor = Color.magenta;
			textStyle4.alignment= TextAnchor.MiddleLeft;
				
			GUIStyle textStyle5 = new GUIStyle();
			textStyle5.font = font0[size-1];
			textStyle5.normal.textColor = Color.green;
			textStyle5.alignment= TextAnchor.MiddleLeft;
				
			GUIStyle textStyle6 = new GUIStyle();
			textStyle6.font = font0[size-1];
			textStyle6.normal.textColor = Color.red;
			textStyle6.alignment= TextAnchor.MiddleLeft;
			
			GUIStyle textStyle7 = new GUIStyle();
			textStyle7.font = font0[size-1];
			textStyle7.normal.textColor = Color.cyan;
			textStyle7.alignment= TextAnchor.MiddleLeft;
			
			
			// Headers repeat for two columns, one starting at the screen centre and one near the
			// right edge.
			GUI.Label(new Rect(Screen.width/2-240*size, 2*size, 60*size, 30*size), textes[ilang][27], textStyle4);
			GUI.Label(new Rect(Screen.width-240*size, 2*size, 60*size, 30*size), textes[ilang][27], textStyle4);
			
			GUI.Label(new Rect(Screen.width/2-190*size, 2*size, 80*size, 30*size), textes[ilang][28], textStyle4);
			GUI.Label(new Rect(Screen.width-190*size, 2*size, 80*size, 30*size), textes[ilang][28], textStyle4);
			
			GUI.Label(new Rect(Screen.width/2-115*size, 2*size, 100*size, 30*size), textes[ilang][29], textStyle4);
			GUI.Label(new Rect(Screen.width-115*size, 2*size, 100*size, 30*size), textes[ilang][29], textStyle4);
			
			
			
			
			////
			
			
			int iid = 0;
			// Five rows by two columns cover slots 0 to 9. Slot i*2+j is drawn in column j and
			// labelled 1+i*2+j, so row 2, column 1 shows track 6 from slot 5.
			for(int i = 0; i < 5; i++) {
				for(int j = 0; j < 2; j++) {
					GUI.Label(new Rect(Screen.width/2-220*size+(Screen.width/2)*j, i*24*size+22*size, 20*size, 30*size), ""+(1+i*2+j), textStyle5);	
					
					// Rank and time appear only for slots whose rank is above 0, so the -1 default
					// leaves just the track number.
					if(ranks[i*2+j] > 0) {
						GUI.Label(new Rect(Screen.width/2-170*size+(Screen.width/2)*j, i*24*size+22*size, 20*size, 30*size), ""+ranks[i*2+j], textStyle6);
						
						// Splits seconds into minutes, seconds and hundredths. For 125.437, n is
						// 125, m is 2 (integer division), s is 5 and c is about 0.437, which
						// prints as 02:05:43.
						float mytime = times[i*2+j];
						int n = (int)Mathf.Floor(mytime);
						int m = (int)Mathf.Floor(n/60);
						int s = n - m * 60;
						float c = mytime - m*60 - s;
						
						string str;
						// Two-digit fields are built digit by digit. A value above 9 prints its
						// tens and then its units; otherwise a leading zero is added. Minutes of
						// 100 or more print m/10 as several digits, so 123 still prints as 123.
						if(m > 9) {
							int mm = (int)Mathf.Floor(m/10);
							str = mm+""+(m-mm*10);	
						} else {
							str = "0"+m;
						}
						
						if(s > 9) {
							int ss = (int)Mathf.Floor(s/10);
							str = str+":"+ss+""+(s-ss*10);	
						} else {
							str = str+":0"+s;
						}
					
						str = str+":"+Mathf.Floor(c*100).ToString("00");
						
						GUI.Label(new Rect(Screen.width/2-110*size+(Screen.width/2)*j, i*24*size+22*size, 100*size, 30*size), str, textStyle7);
					}
				}
			}
			
			// Second table for slots 10 to 12, the three championships. It sits under the five
			// track rows, with rank and total time columns on the right.
			GUI.Label(new Rect(Screen.width-190*size, 120*size+24*size, 80*size, 30*size), textes[ilang][28], textStyle4);
			GUI.Label(new Rect(Screen.width-115*size, 120*size+24*size, 120*size, 30*size), textes[ilang][33], textStyle4);
			
			// Championship i uses name text 30+i and slot 10+i, and its rank and time are drawn
			// only in the right half of the screen.
			for(int i = 0; i < 3; i++) {
				GUI.Label(new Rect(Screen.width/2-220*size, (6+i)*24*size+18*size, 260*size, 30*size), textes[ilang][30+i], textStyle5);
				if(ranks[i+10] > 0) {
					GUI.Label(new Rect(Screen.width/2-170*size+Screen.width/2, (6+i)*24*size+18*size, 20*size, 30*size), ""+ranks[10+i], textStyle6);
					
					
					
					// Same minutes:seconds:hundredths formatting as the track table above.
					float mytime = times[i+10];
					int n = (int)Mathf.Floor(mytime);
					int m = (int)Mathf.Floor(n/60);
					int s = n - m * 60;
					float c = mytime - m*60 - s;
					
					string str;
					if(m > 9) {
						int mm = (int)Mathf.Floor(m/10);
						str = mm+""+(m-mm*10);	
					} else {
						str = "0"+m;
					}
					
					if(s > 9) {
						int ss = (int)Mathf.Floor(s/10);
						str = str+":"+ss+""+(s-ss*10);	
					} else {
						str = str+":0"+s;
					}
				
					str = str+":"+Mathf.Floor(c*100).ToString("00");
				
					
					GUI.Label(new Rect(Screen.width/2-110*size+Screen.width/2, (6+i)*24*size+18*size, 100*size, 30*size), str, textStyle7);
				}
			}
			///////// /LEADERBOARD ///////////
			
			
			
			
			
			if(GUI.Button(new Rect((Screen.width/2)-148*size/2, Screen.height-(36+dec)*size, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 0;
			}
			GUI.Label(new Rect((Screen.width/2)-148*size/2, Screen.height-(36+dec)*size, 147*size, 38*size), textes[ilang][12], textStyle2);
		}
		
		
		
		if(step == 3) {
			
			// The credits alternate a red role heading and a yellow name, spaced 16*size and then
			// 30*size apart.
			int cy = 5*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Design and Code",textStyle);
			cy += 16*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Jordan Miller",textStyle2);
			cy += 30*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "3D Graphics",textStyle);
			cy += 16*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Nimbus Studio",textStyle2);
			cy += 30*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Vehicules physics",textStyle);
			cy += 16*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Sam Porter",textStyle2);
			cy += 30*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Vehicules AI",textStyle);
			cy += 16*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Chris Holden",textStyle2);
			cy += 30*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Musics",textStyle);
			cy += 16*size;
			GUI.Label(new Rect((Screen.width/2)-200*size/2,cy,200*size,38*size), "Dana Fields",textStyle2);
			
			
			cy += 45*size;
					
			if(GUI.Button(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), buttonTexture, buttonStyle)) {
				step = 0;
			}
			GUI.Label(new Rect((Screen.width/2)-148*size/2, cy, 147*size, 38*size), textes[ilang][12], textStyle2);
			
		}
		
		
		/////////////////////////////////////////////
		/////////// STARTING SETUP ///////////
		if(step == 11) {
			// OnGUI can run several times before the scene changes, so the loaded flag lets
			// LoadLevel be called only once while the loading text keeps showing.
			if(loaded == false) {
				Application.LoadLevel("select_cars");
			}
			loaded = true;
			GUIStyle textStyle4 = new GUIStyle();
			textStyle4.font = font0[size-1];
			textStyle4.normal.textColor = Color.red;
			
			GUI.Label(new Rect(0,4*size,200*size,30*size), textes[ilang][8], textStyle4);
		}
		
		
		/////////// START GAME ///////////
		if(step == 10) {
			// Tests the clip rather than mutesc. mutesc was derived from this same clip in Awake,
			// and Start created source on that condition.
			if(muzik != null) {
				if(source.isPlaying) {
					source.Stop();
				}
			}
			
			// Forces a garbage collection before the next scene is loaded.
			System.GC.Collect();
			
			GUIStyle textStyle4 = new GUIStyle();
			textStyle4.font = font0[size-1];
			textStyle4.normal.textColor = Color.red;
			
			GUI.Label(new Rect(0,4*size,200*size,30*size), textes[ilang][8], textStyle4);
			// Clears loaded and saves the slider settings, then moves to step 11, where the next
			// GUI pass starts the scene load.
			loaded = false;
			PlayerPrefs.SetInt("ncar",ncar);
			PlayerPrefs.SetInt("nlap",nlap);
			step = 11;
		}
		
	}
	
	void iAds () {
	}
	
    void adViewDidChange(bool adDidShow) {
	}
	
	void Mobclix () {
	}
	
	public static void ReportRank (int _rank) {
	}
}
