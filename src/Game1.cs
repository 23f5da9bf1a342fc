/*
 * Runs a one-screen XNA game as a state machine: Update sends each frame's input to the current
 * state's *_Nav method, and Draw paints that state's *_Draw inside a single SpriteBatch Begin/End.
 * Every state change goes through FadeTo, which only records TargetState. FadeScreen, called from
 * Draw, darkens the screen over Fade_Speed frames, then switches State, runs that state's init
 * method and brightens again; Nav methods run only while no fade is in progress. During play, each
 * spoken line is a Song on MediaPlayer, and the text advances when the clip stops or stalls.
 * Holding A plays a censor cue and mutes the voice. Storage, message boxes, the keyboard and
 * purchases use the Guide and StorageDevice asynchronous APIs, whose pending results are kept in
 * fields and polled across frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;

namespace Censored
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Variables

        /// <summary>
        /// Created in the constructor, which is where the back buffer size is requested.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Current pad state. Each Nav method rereads it from the pad it cares about. Update copies
        /// it into Old_Control at the end of the frame, so "Pressed now and Released in
        /// Old_Control" detects a fresh press rather than a held button.
        /// </summary>
        GamePadState Control;
        /// <summary>
        /// Pad state from the previous frame. States that never read the pad, such as Load and
        /// Splash, leave Control unchanged, so this copy stays stale until a Nav method reads
        /// again.
        /// </summary>
        GamePadState Old_Control;

        //------------------------------
        // STATES
        //------------------------------

        state State = state.Load;
        /// <summary>
        /// The state to switch to when the current fade-out reaches full black. Only FadeTo sets
        /// it, and FadeScreen applies it.
        /// </summary>
        state TargetState;


        //------------------------------
        // OBJECTS
        //------------------------------

        SpriteFont Font;
        /// <summary>
        /// Loaded in LoadContent next to Font. All the text drawn in this class uses Font.
        /// </summary>
        SpriteFont Font2;

        /// <summary>
        /// Holds one pending message box: the request fields, the flags Show and Requested, and the
        /// async Result. While Show is set, Update runs no state navigation.
        /// </summary>
        error Error = new error();
        /// <summary>
        /// Carousel state for the MIROVIA screen: the current cover, the slide counters and the
        /// zoom counters, all read and written by MIROVIA_Nav and MIROVIA_Draw.
        /// </summary>
        mirovia MIROVIA = new mirovia();

        /// <summary>
        /// The high-score table. Its Score, Display and Scale arrays are indexed in parallel, and
        /// Highscores_Init fills Display and Scale from Score.
        /// </summary>
        highscore Highscore = new highscore(false);
        /// <summary>
        /// The score compared with the table's last entry when a name is entered, and stored as
        /// that entry's Score1.
        /// </summary>
        int Score1;
        /// <summary>
        /// Stored as Score2 of a new table entry and drawn in the CHAIN column.
        /// </summary>
        int Score2;

        /// <summary>
        /// Becomes true once save data has been read or created, or straight away on Start when
        /// Uses_Data is false. The title menu appears and takes input only after this.
        /// </summary>
        bool DataLoaded;
        /// <summary>
        /// Set from the storage selector in LoadData and cleared whenever the game returns to Press
        /// Start, so the next Start asks for a device again.
        /// </summary>
        StorageDevice Storage_Device;
        StorageContainer Storage_Container;
        /// <summary>
        /// The object that is XML-serialized to the save file. Save_Set and Load_Set copy its
        /// Scores to and from Highscore.Score entry by entry.
        /// </summary>
        SaveGameData savegamedata = new SaveGameData();
        /// <summary>
        /// Used both as the container name and, with ".sav" appended, as the file name inside it.
        /// </summary>
        string File_Name = "Game_Save";
        /// <summary>
        /// XmlSerializer writes public fields and properties, so Scores is a public field here.
        /// </summary>
        public class SaveGameData
        {
            /// <summary>
            /// Init_Game, Load_Set and Save_Set index this array with Highscore.Score's indices, so
            /// it must be at least as long as that array.
            /// </summary>
            public score[] Scores = new score[10];
        }
        /// <summary>
        /// The pending storage selector. LoadData starts it on one frame and polls IsCompleted on
        /// later frames.
        /// </summary>
        IAsyncResult Selector_Result;
        /// <summary>
        /// The container-open result from LoadData. It is waited on in the same call and cleared
        /// when returning to Press Start.
        /// </summary>
        IAsyncResult Container_Result;
        /// <summary>
        /// Becomes true as soon as the selector has been shown, not when a device is chosen. It is
        /// cleared on return to Press Start and by the storage message titles in Error_Show, which
        /// makes LoadData show the selector again.
        /// </summary>
        bool StorageDeviceSelected;
        /// <summary>
        /// A frame countdown for saving. While it is above zero, Update skips navigation,
        /// FadeScreen is frozen and "SAVING" is drawn. Setting it to 30 waits 29 frames, runs
        /// SaveData on the frame it reads 1, and then reaches 0.
        /// </summary>
        int SaveGameRequested;

        /// <summary>
        /// The XACT "Music" category. It is set to zero when music is switched off and while the
        /// censor cue plays.
        /// </summary>
        AudioCategory Volume_Music;
        /// <summary>
        /// The XACT "Voice" category, fetched in Initialize.
        /// </summary>
        AudioCategory Volume_Voice;
        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;
        /// <summary>
        /// The music cue for the current screen. A stopped XACT cue cannot be played again, so
        /// every change stops it and takes a fresh cue from GetCue before calling Play.
        /// </summary>
        Cue Music;

        /// <summary>
        /// One cover per carousel slot. MIROVIA_Init loads them as "MIROVIA/cover (0)" upwards, and
        /// MIROVIA_Draw uses the same index into Titles for the caption.
        /// </summary>
        Texture2D[] image_covers = new Texture2D[61];
        /// <summary>
        /// Caption text for each cover, indexed by MIROVIA.Image. It needs an entry for every
        /// image_covers index.
        /// </summary>
        string[] Titles = new string[] { "A Killer's Dream", "Crisis Nuclear Holocaust", "Mirror", "Advanced Rock Paper Scissors", "Arrow Run", "Bed Time Nursery Rhymes", "Blow", "Cassie's Corner", "Cassie's Animal Sounds", "Cassie's Christmas Magic", "Head Shot", "Head Shot 2", "Head Shot Z", "Head Shot God", "The Drinking Game", "The Headsman", "Wacky Water Fun", "War: The Card Game Advanced", "Who Did I Date Last Night?", "Reef Rave", "Hotel Danger", "Boom Chick Chick", "Mind Warp", "Murder On Snake Road", "Asylum", "Hockey Fights", "Toad Man's Bizarre Quest", "Catch Me If You Can", "Johnny's Minefield", "Johnny's Skydiving Lessons", "Ranger", "Try Not To Fart", "RAID", "So Many Girls So Little Time", "Game 35", "Outbreak On Uranus", "Shooting Models", "Fortune Cookies In Bed", "Office Affairs", "LOAD", "Lazy Gamer", "Why Did I Buy This?", "Drop Zone", "Shoot or Date", "Virtual Money Plant", "Hide and Scare", "Fatal Seduction", "The Jump Hero", "No Luca No", "The Secret To The Perfect Pickup Line", "Who's the Daddy?", "Who's the Daddy? 2", "Bloody Mary", "Homeless", "Don't Be Nervous Talking To Girls", "Sins of the Flesh", "One Finger Death Punch", "Learn To Eat", "The Heckler", "Cooties: Patient Zero", "Censored" };
        Texture2D image_title;
        Texture2D image_box;
        Texture2D image_mirovia_bar;
        Texture2D image_mirovia_back;
        Texture2D image_mirovia_arrow;
        Texture2D image_mirovia_controls;
        Texture2D image_mirovia_logo;
        Texture2D image_mirovia_coin;
        Texture2D image_control_a;
        Texture2D image_control_b;
        Texture2D image_control_back;
        Texture2D image_control_left_stick;
        Texture2D image_menu_pointer;
        /// <summary>
        /// The last frame fetched from the pause video. It is kept after the player stops, so the
        /// pause screen can still draw the final frame.
        /// </summary>
        Texture2D videoTexture;
        Texture2D image_volume0;
        Texture2D image_volume1;
        Texture2D image_video_title;
        Texture2D image_upsell;

        /// <summary>
        /// Set when Back or B leaves the menu for Press Start. While set, Title_Nav ignores Start
        /// and Back until no pad holds Back, so the same press does not go on to exit the game.
        /// </summary>
        bool Back_Pressed;
        /// <summary>
        /// Cleared in Init_Game when in trial mode. Check_Trial_Mode sets it once the trial ends,
        /// so the switch to the full game is handled only once.
        /// </summary>
        bool I_Bought_The_Game;
        /// <summary>
        /// True while play is paused. Play_Nav then stops game logic and Play_Draw shows the pause
        /// screen or nothing.
        /// </summary>
        bool Pause;
        /// <summary>
        /// Marks a pause caused by the Guide overlay opening. Update resumes only these pauses when
        /// the Guide closes, and Play_Draw skips the video pause screen for them.
        /// </summary>
        bool Guide_Paused;
        /// <summary>
        /// The pad that pressed Start on the title screen. Every later Nav method, message box and
        /// storage call uses only this pad.
        /// </summary>
        int Primary_Pad;
        int Secondary_Pad;
        /// <summary>
        /// Current fade darkness, from 0 (clear) up to Fade_Speed (black). Draw turns it into the
        /// overlay's opacity.
        /// </summary>
        int Fade;
        /// <summary>
        /// Fade_Speed while fading out toward a state change, and 0 otherwise. Navigation runs only
        /// when both this and Fade are 0.
        /// </summary>
        int Fade_Target;

        /// <summary>
        /// The lines shown in the play text box for the current Part. Init_Level and Text_Advance
        /// replace the whole list.
        /// </summary>
        List<string> Text;
        /// <summary>
        /// The lines of the Awards screen, drawn 28 pixels apart. The empty strings leave blank
        /// lines between entries, and the array's length sets the scroll range in Awards_Nav.
        /// </summary>
        string[] Comments = new string[] {
            "You guys act like kids, spam the marketplace with stuff you know to be worthless or intentionally",
            "unentertaining, and worst of all, drown out other people's hard work just for laughs.  Shame on you.",
            "",
            "Look, at the risk of getting quoted again in TC's satirical 'Awards' tab they include in games that",
            "contains all the hatred and anger they've generated from the community, this game really sucks.  And",
            "I'm not just saying that because it's a TC game.",
            "",
            "Bloody Mary sucked.",
            "",
            "I am playing your shitty games right now on Twitch showing the world what not to buy",
            "",
            "I'm fine with making your own games. The problem is that because of games like Try Not To Fart, XBLIG",
            "was labelled as a service full of crap, which killed the chances for a lot of great games that were on",
            "the service.",
            "",
            "That's why they're Tin Cup, they weren't good enough for gold.",
            "",
            "Can't you read your own list here?  No one likes you.",
            "",
            "Tin Cup is having a sulk and releasing unplayable **** back into the marketplace. Again, depressing",
            "is the word that springs to mind.  I bought two of them.",
            "",
            "You guys get your kicks making pathetic 'games' while hurting the reputation of XBLIG, driving away",
            "potential customers, and making indie developers leave the service.  You've gotten away with it for far",
            "too long.  Biggest trolls on the internet.  Your memberships should be banned.",
            "",
            "Toadman is the most depressing game ever on multiple levels.",
            "",
            "Damn you Tin Cup Studios. I hate you so much.",
            "",
            "You make bad game. Me tell you that.",
            "",
            "Unfortunately, Tin Cup Studios often choose to make garbage games in an effort to, I assume this is",
            "their master plan, fund more dedicated efforts.",
            "",
            "Why do you have an awards and accolades section when you haven't won anything?",
            "",
            "I would like to think we're all adults here, but that's probably giving Tin Cup Studios too much credit.",
            "They make titles with attention-grabbing names and 'mature' themes and it lures people in, at least for",
            "a demo. Once they see the shoddy graphics and horrible gameplay, or that the 'adult games' have",
            "dialog that sounds like a recess time conversation among third graders, they not only quit the game, but",
            "they leave the entire channel.",
            "",
            "Homeless was like a crappy student film.",
            "",
            "I would say your awards and accolades section is your worst idea, but your game Why Did I Buy This was",
            "your worst idea ever.",
            "",
            "Why do you torture us with your games that aren't funny?  You're not funny.",
            "",
            "Screw you and your garbage games!",
            "",
            "Cassie's Animal Sounds is the worst game I've ever played.",
            "",
            "Why instead of making so many games take your time develop a good decent idea and make one good",
            "full game with all your talent.  Make it something you enjoy and love.  Make it with awesome",
            "graphics fun gameplay.  Make a detective game a third person or something.  Think of something cool.",
            "",
            "I'm going to do whatever I can to stop you because evil like you must be destroyed.",
            "",
            "Why does this company even exist...? *face palm*",
            "",
            "They’ve been accused of trolling the marketplace in the past, and stuff like this just fuels that.",
            "",
            "They want you to be curious and download, then pay for it. They're an entire company of TROLLS!",
            "",
            "I look forward to 'No, Luca, quit farting on girls!' In which you play as an attractive but secretly gay man",
            "who has to ward off girls by squeezing farts out of his cat.",
            "",
            "Anything by Tin Cup Studios should be lumped into the 'avoid' category. This is important, because",
            "they have a lot of 'games' up in there.",
            "",
            "I have so many bones to pick with this game.  Giggity",
            "",
            "I blame Tin Cup Studios for the overall state of XBLIG and the poor sales of every hard-working",
            "developer who put all their effort into making a good game.",
            "",
            "When will you learn that you'll never be funny?",
            "",
            "Tin Cup Studios is ruining indie games with shovel-ware and Apps, that their 'games' have no use",
            "outside of novelty.",
            "",
            "I wish indie games had a dictator who could just fail all of Tin Cup Studios for not meeting my own",
            "personal standards.",
            "",
            "I make game better than you. You not good.",
            "",
            "When will I see a sequel to Murder on Snake Road?  It's the worst game ever made.",
            "",
            "I'm going to make my own game a crush Tin Cup Studios.  It's going to be a FPS too.",
            "",
            "This list is exactly why Tin Cup Studios won't win any REAL awards or accolades.",
            "",
            "We all must STOP talking about these spammers.  Any attention, even bad, help them to survive.  So",
            "let's talk only of the good games, or at least the ones who can really be called as 'games'.",
            "",
            "I'm like a hero of indie games and I will spend all my time making your life difficult because I personally",
            "don't like you guys at Tin Cup Studios.",
            "",
            "You think making this list will stop me from commenting about your guys?  No I'll comment even more now.",
            "",
            "Don't like you guys at Tin Cup Studios.",
            "",
            "I don't know which people made this game but I will search them and I will find them.  Then I will force them",
            "to play their own pieces of junk until they die.",
            "",
            "Sad part is that Tin Cup Studios pride themselves on bad indie games. And because people buy their",
            "games because they are bad, they continue to make more bad games.",
            "",
            "Tin Cup Studios is taking a break from trying to figure out who fornicated with whom and wants you",
            "to start smashing faces with One Finger Death Punch.",
            "",
            "For a dollar you would expect a less than perfect video game, but 'No Luca No' isn't even worth",
            "anything! All you do is use your right thumb-stick to push a cat away from cereal, and that's all. The",
            "game is very repetitive, very boring and very very awful.  Don't waste any money on this garbage.",
            "",
            "You have no skill to make video game. Please do better in the present.",
            "",
            "They put out crappy games as often as they can, with a few spurts of half decent games. One of their",
            "games is literally called 'Virtual Money Plant'.",
            "",
            "Wow, Tin Cup Studios is just a joke.",
            "",
            "Cooties and Heckler were boring.",
            "",
            "My god, the game I made in grade 10 computers using Turing was better than this!",
            "",
            "I made the same mistake of painting the Xbox Live Indie Game scene with the broad brush",
            "from developers like Tin Cup Studios.",
            "",
            "These guys at Tin Cup say they have no experience in making games after releasing 30. Very funny",
            "but one day, they'll need to find another excuse.",
            "",
            "This game was horrible.",
            "",
            "The world will end if Tin Cup ever wins a real award.",
            "",
            "A drinking game?  I don't even think booze would save this one.",
            "",
            "I wasted a dollar on this.  I must be crazy.",
            "",
            "I review games, but I'll never review a Tin Cup Studios Game because it's a waste of time.",
            "",
            "What the hell is wrong with you? Are you guys that self-centered that you don't care who",
            "you hurt as long as you have your laughs?",
            "",
            "Do you think this awards and accolades section will make me like you more?  No, I hate you more.",
            "",
            "I think your games are complete rubbish, don't tell anyone I said that though.",
            "",
            "I feel bad for anyone who wasted their time downloading this demo.",
            "",
            "I spend my time failing Tin Cup's games in peer review because I'm making the world a better place.",
            "Like a super hero.",
            "",
            "My mom make game more often than you. Please consider my words.",
            "",
            "You guys have no talent and my six year old can make better games.",
            "",
            "I've played a few of your games, and found them all to be unmitigated pieces of garbage.",
            "",
            "You will never win an award, that's the real funny part about all this.",
            "",
            "What could have been a promising platform for indie developers have turned into a joke because of games",
            "like Try Not To Fart.  Now all I see is Fart games everywhere.",
            "",
            "Tin Cup Studios are scam artists.",
            "",
            "For time of long you have not considered my words. Your game is bad.",
            "",
            "This section just shows us how childish you real are.  It's amazing that a 10 year old can even make a",
            "game.  Bravo!",
            "",
            "So then I tried The Heckler, and it turned out to be even worse.",
            "",
            "Looks like you guys are back to making bad games again, I'm not surprised.",
            ""
        };
        /// <summary>
        /// Stage backgrounds indexed by Stage, loaded from "stage/stage1" to "stage/stage5".
        /// </summary>
        Texture2D[] image_stage = new Texture2D[5];
        /// <summary>
        /// Open-eye overlays per stage. The censored and blink variants below are indexed the same
        /// way.
        /// </summary>
        Texture2D[] image_eyes = new Texture2D[5];
        /// <summary>
        /// Drawn in place of the eyes whenever MediaPlayer.Volume is exactly 0, which Play_Nav sets
        /// while censoring.
        /// </summary>
        Texture2D[] image_eyes_cen = new Texture2D[5];
        Texture2D[] image_eyes_blink = new Texture2D[5];
        /// <summary>
        /// Drawn at Face.Position_Mouth and stretched only vertically by Face.Mouth_Scale.
        /// </summary>
        Texture2D[] image_mouth_open = new Texture2D[5];
        Texture2D image_ending;
        Texture2D image_text_back;
        Texture2D image_pupil;
        Texture2D image_buttons;
        Texture2D image_menu_back;
        Texture2D image_lock;
        Texture2D image_big_a;
        /// <summary>
        /// The five stage buttons on the Choose screen, loaded as "menu/menu0" to "menu/menu4".
        /// Init_Game also uses their height for the button spacing.
        /// </summary>
        Texture2D[] image_menu = new Texture2D[5];
        /// <summary>
        /// Replaced in Init_Level for each stage. Face_Move moves its pupils and mouth, and
        /// Face_Draw draws them.
        /// </summary>
        face Face;
        /// <summary>
        /// The censor sound. Play_Nav checks IsPlaying so that only one instance runs, and
        /// Censor_Stop swaps in a fresh cue after stopping it.
        /// </summary>
        Cue Censor;
        /// <summary>
        /// Voice clips per stage. Each array's length equals the Part at which Text_Advance sets
        /// Win for that stage (9, 15, 14, 11, 23), so Stage?[Part] is only played with Part below
        /// the length.
        /// </summary>
        Song[] Stage0 = new Song[9];
        Song[] Stage1 = new Song[15];
        Song[] Stage2 = new Song[14];
        Song[] Stage3 = new Song[11];
        Song[] Stage4 = new Song[23];

        /// <summary>
        /// One entry per stage button, holding its fixed Y and its animated Scale between 0.9 and
        /// 1.0.
        /// </summary>
        menu_choose[] Menu_Choose = new menu_choose[5];
        /// <summary>
        /// Filled on every unpaused play frame from MediaPlayer. Face_Move sums its Frequencies to
        /// size the mouth.
        /// </summary>
        VisualizationData Vis = new VisualizationData();


        //------------------------------
        // VARIABLES
        //------------------------------

        string[] Menu_Items = new string[] { "Play", "Music", "See ALL our Games!", "Awards and Accolades", "Unlock Full Game" };

        /// <summary>
        /// True while the title shows "PRESS START", and false once a pad has pressed Start and the
        /// menu is active.
        /// </summary>
        bool Press_Start = true;
        /// <summary>
        /// Frames that Load waits before its blocking content loads, so the upsell image from
        /// LoadContent is drawn first.
        /// </summary>
        int Load_Wait = 3;
        /// <summary>
        /// Frames for each half of a fade, and the Fade value at which the state switches.
        /// </summary>
        int Fade_Speed = 15;
        /// <summary>
        /// Counts Splash frames: the cue plays on frame 1 and the fade to Title starts on frame
        /// 120.
        /// </summary>
        int Splash_Counter;
        /// <summary>
        /// Index into Menu_Items for the pointer. Its range is limited by trial mode in Menu_Move.
        /// </summary>
        int Menu_Selection;

        int Stage; //0=reporter 1=warrior 2=teacher 3=actor 4=president
        /// <summary>
        /// Counts 0 to 30 and wraps, so "PAUSE" is drawn on 15 of every 31 frames and blinks.
        /// </summary>
        int Pause_Counter;
        /// <summary>
        /// The current line of the speech. It is 0 for the intro set in Init_Level and goes up by
        /// one each time Text_Advance runs.
        /// </summary>
        int Part;
        /// <summary>
        /// Frames left before the current clip may be treated as finished. It is set to 60 each
        /// time a clip starts.
        /// </summary>
        int Voice_Wait;
        /// <summary>
        /// The highlighted stage button on the Choose screen, 0 to 4 with wrap-around.
        /// </summary>
        int Stage_Selected;
        /// <summary>
        /// A phase that grows by 0.1 per title frame and is passed to Math.Sin for the pulsing
        /// "PRESS START" and the swaying menu pointer.
        /// </summary>
        float Pulse;
        bool Win;
        /// <summary>
        /// Rotation of the coin in degrees. It goes up by one per frame on Splash and MIROVIA and
        /// wraps at 360.
        /// </summary>
        float Coin;
        /// <summary>
        /// The pause-screen video. Its Height also places the bar and labels below it.
        /// </summary>
        Video video;
        VideoPlayer player = new VideoPlayer();
        /// <summary>
        /// Vertical scroll offset of the Awards text. It is always 0 or negative.
        /// </summary>
        float Award_Y;

        // media stall timeout values
        int notMovingFor;
        /// <summary>
        /// The last MediaPlayer.PlayPosition that mediaPlayerStalled saw change.
        /// </summary>
        TimeSpan mediaPosition;

        /// <summary>
        /// Whether the music category is audible. Censor_Stop restores the music volume only when
        /// this is true.
        /// </summary>
        bool Music_Is_On = true;
        /// <summary>
        /// When false, Start marks data as loaded at once, Check_Profile does nothing, and the
        /// LOADING and SAVING overlays never show.
        /// </summary>
        bool Uses_Data = false;



        #endregion

        #region Create

        /// <summary>
        /// Sets up the graphics device manager, the content root and the GamerServicesComponent
        /// that the Guide and Gamer calls in this class depend on.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = 1280;    //Screen Bounds [Xbox is 1280 x 720]
            graphics.PreferredBackBufferHeight = 720;    //Real-View Bounds [Xbox is 1220 x 688]

            // Every Content.Load path in this class is relative to this folder.
            Content.RootDirectory = "Content";
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Builds the XACT audio engine and then the wave bank and sound bank that depend on it. It
        /// then gets the two volume categories and prepares the title and censor cues without
        /// playing them; Init_Title starts the music.
        /// </summary>
        protected override void Initialize()
        {
            MyAudioEngine = new AudioEngine(@"Content\audio.xgs");
            MyWaveBank = new WaveBank(MyAudioEngine, @"Content\Wave Bank.xwb");
            MySoundBank = new SoundBank(MyAudioEngine, @"Content\Sound Bank.xsb");

            Volume_Music = MyAudioEngine.GetCategory("Music");
            Volume_Voice = MyAudioEngine.GetCategory("Voice");

            Music = MySoundBank.GetCue("title");
            Censor = MySoundBank.GetCue("censor");

            base.Initialize();
        }

        /// <summary>
        /// Loads only what the Load state draws: the fonts and the upsell image. Everything else
        /// waits for Load, so the first frames appear quickly.
        /// </summary>
        protected override void LoadContent()
        {
            //TEMPLATE
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>("TEMPLATE/Font");
            Font2 = Content.Load<SpriteFont>("TEMPLATE/Font2");
            image_upsell = Content.Load<Texture2D>("TEMPLATE/upsell");

        }

        /// <summary>
        /// Content loaded through Content is released by the ContentManager, so nothing is unloaded
        /// here.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        #endregion

        #region Update

        /// <summary>
        /// Runs in this order each frame: message boxes, then either the save countdown or the
        /// current state's navigation, then the coin spin, then pause and resume around the Guide
        /// overlay, and finally the pad history and the audio engine.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {

            // Polls the pending message box. It opens the box when the Guide is free and handles
            // the answer once the box completes.
            if (Error.Show) Error_Show();

            // While a message box or the Guide overlay is up, no navigation, saving or profile
            // checks run, so input meant for the overlay does not reach the game.
            if (!Error.Show && !Guide.IsVisible)
            {
                // A pending save takes priority over navigation. Navigation resumes on the frame
                // after SaveGameRequested reaches 0.
                if (SaveGameRequested > 0)
                {
                    // The save runs on the last counted frame, after 29 idle frames when the
                    // countdown starts at 30.
                    if (SaveGameRequested == 1) SaveData();

                    SaveGameRequested--;
                }
                else
                {
                    // No state input is handled during a fade in either direction, so a screen
                    // cannot be left twice or take input while it is being replaced.
                    if (Fade == 0 && Fade_Target == 0)
                    {
                        if (State == state.Load) Load();
                        else if (State == state.Splash) Splash_Nav();
                        else if (State == state.Title) Title_Nav();
                        else if (State == state.Choose) Choose_Nav();
                        else if (State == state.MIROVIA) MIROVIA_Nav();
                        else if (State == state.Awards) Awards_Nav();
                        else if (State == state.Highscores) Highscores_Nav();
                        else Play_Nav();

                        // Both checks run after the state's navigation on every frame that is not
                        // fading and not saving.
                        Check_Profile();
                        Check_Trial_Mode();
                    }
                }
            }

            // The coin turns only on the two screens that draw it, one degree per frame.
            if (State == state.Splash || State == state.MIROVIA)
            {
                Coin++;
                if (Coin == 360) Coin = 0;
            }


            // Opening the Guide during play pauses the game and marks the pause as Guide-caused,
            // so no pause video starts.
            if (Guide.IsVisible && State == state.Play && !Pause)
            {
                Guide_Paused = true;
                Pause_Game();
            }

            // Only a Guide-caused pause resumes automatically. A pause from Start stays until the
            // player dismisses it.
            if (!Guide.IsVisible && State == state.Play && Pause && Guide_Paused) UnPause_Game();


            // Control holds whatever the last Nav call read, so this frame's buttons become next
            // frame's "old" state for edge detection.
            Old_Control = Control;
            // XACT needs AudioEngine.Update once per frame for its cues and categories to work.
            MyAudioEngine.Update();
            base.Update(gameTime);

        }

        #endregion

        #region Draw

        /// <summary>
        /// Clears the screen to black, draws the current state, draws the storage overlays, then
        /// draws the fade overlay on top. FadeScreen is also called here, which moves the fade
        /// along.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            // While Load is counting down and loading, only the upsell image is shown.
            if (State == state.Load) spriteBatch.Draw(image_upsell, Vector2.Zero, Color.White);
            else if (State == state.Splash) Splash_Draw();
            else if (State == state.Title) Title_Draw();
            else if (State == state.Choose) Choose_Draw();
            else if (State == state.MIROVIA) MIROVIA_Draw();
            else if (State == state.Awards) Awards_Draw();
            else if (State == state.Highscores) Highscores_Draw();
            else Play_Draw();


            // The SAVING and LOADING banners appear only when save data is in use.
            if (Uses_Data)
            {
                if (SaveGameRequested > 0)
                {
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0.0f, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    spriteBatch.DrawString(Font, "SAVING", new Vector2(640, 360), Color.White, 0.0f, new Vector2(Font.MeasureString("SAVING").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
                // LOADING is shown after Start until data is loaded, unless Error.No_Load has been
                // set.
                if (!Press_Start && !DataLoaded && !Error.No_Load)
                {
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0.0f, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0.0f, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
            }

            // Fade timing and the state switch follow Draw calls, not Update calls, and the fade
            // is frozen while a save is pending.
            FadeScreen();
            if (Fade > 0)
            {
                // Opacity is Fade / Fade_Speed. For example, Fade 5 of 15 draws black at one third
                // opacity, and Fade 15 is fully black.
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * MathHelper.Lerp(0, 1, (float)Fade / Fade_Speed));
                // Shows LOADING during the last frames before the switch to the games catalogue.
                // The switch runs MIROVIA_Init, which loads all 61 cover textures in one frame.
                if (Fade >= 14 && TargetState == state.MIROVIA)
                    spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0.0f, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
            }
            // Every state and overlay is drawn inside this one Begin/End pair, so later draws
            // appear on top.
            spriteBatch.End();
            base.Draw(gameTime);
        }

        #endregion

        #region State Initializations

        /// <summary>
        /// Counts Load_Wait down to 0, then loads all remaining content in one frame, runs
        /// Init_Game and starts the fade to Splash. Once the fade starts, Update stops calling
        /// Load, so the loads run only once.
        /// </summary>
        void Load()
        {
            if (Load_Wait > 0) Load_Wait--;
            else
            {
                video = Content.Load<Video>("TEMPLATE/video");
                image_volume0 = Content.Load<Texture2D>("TEMPLATE/volume0");
                image_volume1 = Content.Load<Texture2D>("TEMPLATE/volume1");
                image_video_title = Content.Load<Texture2D>("TEMPLATE/video_title");

                image_title = Content.Load<Texture2D>("TEMPLATE/title");
                image_box = Content.Load<Texture2D>("TEMPLATE/box");
                image_control_left_stick = Content.Load<Texture2D>("TEMPLATE/left_stick");
                image_control_a = Content.Load<Texture2D>("TEMPLATE/control_a");
                image_control_b = Content.Load<Texture2D>("TEMPLATE/control_b");
                image_control_back = Content.Load<Texture2D>("TEMPLATE/back");
                image_menu_pointer = Content.Load<Texture2D>("TEMPLATE/menu_pointer");


                image_mirovia_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
                image_mirovia_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
                image_mirovia_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");


                // Stage asset names count from 1, so index h uses "stage" + (h + 1). For example,
                // h = 0 loads "stage/stage1" and "face/stage1eyes".
                for (int h = 0; h < 5; h++)
                {
                    image_stage[h] = Content.Load<Texture2D>("stage/stage" + (h + 1));
                    image_eyes[h] = Content.Load<Texture2D>("face/stage" + (h + 1) + "eyes");
                    image_eyes_cen[h] = Content.Load<Texture2D>("face/stage" + (h + 1) + "eyescensored");
                    image_eyes_blink[h] = Content.Load<Texture2D>("face/stage" + (h + 1) + "blink");
                    image_mouth_open[h] = Content.Load<Texture2D>("face/stage" + (h + 1) + "mouthopen");
                }
                image_ending = Content.Load<Texture2D>("misc/ending");
                image_text_back = Content.Load<Texture2D>("misc/text_back");
                image_pupil = Content.Load<Texture2D>("face/pupil");
                image_buttons = Content.Load<Texture2D>("misc/buttons");
                image_menu_back = Content.Load<Texture2D>("misc/menu_back");
                image_lock = Content.Load<Texture2D>("misc/lock");
                image_big_a = Content.Load<Texture2D>("misc/big_a");

                // Voice clip names count from 1, so Stage0[0] is "voice/reporter (1)". The loop
                // bounds come from the array lengths.
                for (int h = 0; h < Stage0.Length; h++)
                    Stage0[h] = Content.Load<Song>("voice/reporter (" + (h + 1) + ")");
                for (int h = 0; h < Stage1.Length; h++)
                    Stage1[h] = Content.Load<Song>("voice/warrior (" + (h + 1) + ")");
                for (int h = 0; h < Stage2.Length; h++)
                    Stage2[h] = Content.Load<Song>("voice/teacher (" + (h + 1) + ")");
                for (int h = 0; h < Stage3.Length; h++)
                    Stage3[h] = Content.Load<Song>("voice/actor (" + (h + 1) + ")");
                for (int h = 0; h < Stage4.Length; h++)
                    Stage4[h] = Content.Load<Song>("voice/president (" + (h + 1) + ")");
                // Stage buttons count from 0, unlike the stage and voice assets.
                for (int h = 0; h < image_menu.Length; h++)
                    image_menu[h] = Content.Load<Texture2D>("menu/menu" + h);


                // Init_Game reads image_menu[0].Height, so it must run after the loop above.
                Init_Game();
                FadeTo(state.Splash);

            }
        }
        /// <summary>
        /// Prepares the play session: the trial flag, empty score objects, MediaPlayer settings and
        /// the Y positions of the stage buttons.
        /// </summary>
        void Init_Game()
        {
            // In trial mode the flag starts false, so Check_Trial_Mode can notice the purchase
            // later and reset the menu.
            if (Guide.IsTrialMode) I_Bought_The_Game = false;


            // Both tables get fresh score objects for every index, so Create_Set, Load_Set and
            // Save_Set can write into them without null checks.
            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                Highscore.Score[h] = new score();
                savegamedata.Scores[h] = new score();
            }


            // Keeps Guide notifications at the bottom centre of the screen.
            Guide.NotificationPosition = NotificationPosition.BottomCenter;
            // Visualization must be on for GetVisualizationData to return the frequencies that
            // animate the mouth.
            MediaPlayer.IsVisualizationEnabled = true;
            // Each clip plays once, so MediaPlayer reaches Stopped and Play_Nav can move on to the
            // next line.
            MediaPlayer.IsRepeating = false;
            // 0.25 is the voice level, which Censor_Stop restores after muting.
            MediaPlayer.Volume = 0.25f;

            // Centres five rows, each 0.9 of the button height, around y = 360. With a height of
            // 100 the centres are 180, 270, 360, 450 and 540.
            float Menu_Y = 360 - image_menu[0].Height * 0.9f * 5 / 2 + image_menu[0].Height / 2 * 0.9f;
            for (int h = 0; h < 5; h++)
            {
                Menu_Choose[h] = new menu_choose(Menu_Y);
                Menu_Y += image_menu[0].Height * 0.9f;
            }
        }

        /// <summary>
        /// Runs when a fade lands on Title. When returning to Press Start it drops all storage
        /// state so the next Start selects a device again, then restarts the title music from a
        /// fresh cue.
        /// </summary>
        void Init_Title()
        {
            if (Press_Start)
            {
                StorageDeviceSelected = false;
                Storage_Device = null;
                Storage_Container = null;
                Container_Result = null;
            }

            State = state.Title;
            Pause = false;
            Guide_Paused = false;
            // The previous cue is stopped before the field is replaced, so the old music does not
            // keep playing untracked.
            Music.Stop(AudioStopOptions.Immediate);
            Music = MySoundBank.GetCue("title");
            Music.Play();
        }

        /// <summary>
        /// Runs when a fade lands on Play, both from Choose and when replaying after a win. It
        /// resets progress, starts clip 0 with its text, places the face, switches the stage music
        /// and sets the eye angles.
        /// </summary>
        void Init_Level()
        {
            Pause = false;
            Guide_Paused = false;
            Win = false;
            Part = 0;
            // The first clip gets 60 frames before Play_Nav tests whether it has ended.
            Voice_Wait = 60;
            // Clip 0 goes with the intro text set below. Text_Advance plays clips from Part 1
            // onwards.
            if (Stage == 0) MediaPlayer.Play(Stage0[0]);
            if (Stage == 1) MediaPlayer.Play(Stage1[0]);
            if (Stage == 2) MediaPlayer.Play(Stage2[0]);
            if (Stage == 3) MediaPlayer.Play(Stage3[0]);
            if (Stage == 4) MediaPlayer.Play(Stage4[0]);

            // Part 0's text is set here because Text_Advance only writes text for Part 1 and
            // later.
            Text = new List<string>();
            if (Stage == 0)
            {
                Text.Add("In today's news Tin Cup Studios releases a game about censorship.  No, you don't censor out");
                Text.Add("swear words or any coarse language, in fact the game has no course language at all.  Why is that");
                Text.Add("you might ask yourself, because they simply weren't allowed to.");
            }
            if (Stage == 1)
            {
                Text.Add("Today I stand amongst you not as a general... not as a warrior... but as a father and a husband.");
            }
            if (Stage == 2)
            {
                Text.Add("Good morning class.  As always we'll start the class off with some fun facts about science.");
            }
            if (Stage == 3)
            {
                Text.Add("Thank you, thank you so much.  I'm shocked, speechless.  Where do I begin?");
            }
            if (Stage == 4)
            {
                Text.Add("Follow Americans, you're probably aware from the news and media that Wall Street and our");
                Text.Add("financial system is on the edge of catastrophe.");
            }




            // Builds the face for each stage from fixed screen coordinates. Face_Move later uses
            // its Original_Left and Original_Right as the pupils' rest points.
            if (Stage == 0) Face = new face(new Vector2(663 + 0, 179 + 63), new Vector2(663 + 0, 335), new Vector2(621, 254), new Vector2(705, 254));
            if (Stage == 1) Face = new face(new Vector2(732 + 0, 212 + 87), new Vector2(732 + 0, 411), new Vector2(671, 318), new Vector2(793, 318));
            if (Stage == 2) Face = new face(new Vector2(649 + 0, 215 + 35), new Vector2(649 + 0, 324), new Vector2(619, 258), new Vector2(678, 258));
            if (Stage == 3) Face = new face(new Vector2(626 + 0, 230 + 43), new Vector2(626 + 0, 348), new Vector2(591, 278), new Vector2(661, 278));
            if (Stage == 4) Face = new face(new Vector2(662 + 0, 337), new Vector2(662 + 0, 421), new Vector2(616, 344), new Vector2(706, 344));


            // The music cue is stopped first because a new cue replaces it for this stage.
            Music.Stop(AudioStopOptions.Immediate);
            if (Stage == 0) Music = MySoundBank.GetCue("stage1");
            if (Stage == 1) Music = MySoundBank.GetCue("stage2");
            if (Stage == 2) Music = MySoundBank.GetCue("stage3");
            if (Stage == 3) Music = MySoundBank.GetCue("stage4");
            if (Stage == 4) Music = MySoundBank.GetCue("stage5");
            Music.Play();


            // Angles are in degrees and turned into radians in Face_Move. Stage 0 only ever looks
            // toward 180.
            if (Stage == 0) Face.Eye_Angles = new List<int>() { 180 };
            // Appends every whole angle from -90 to 89, 180 values, to the list the face already
            // holds, instead of replacing it.
            if (Stage == 1) for (int h = -90; h < 90; h++) Face.Eye_Angles.Add(h);
            if (Stage == 2) Face.Eye_Angles = new List<int>() { -90, 90 };
            if (Stage == 3) Face.Eye_Angles = new List<int>() { -90, 90 };
            // Stages 0 and 4 alternate between looking away and looking back to centre in
            // Face_Move. The other stages only jump between random targets.
            if (Stage == 4) Face.Eye_Angles = new List<int>() { -90, 90, 180 };
        }
        #endregion

        #region State SPLASH

        /// <summary>
        /// A 120-frame splash: the cue plays on the first frame and the fade to Title starts on
        /// frame 120.
        /// </summary>
        void Splash_Nav()
        {
            Splash_Counter++;
            if (Splash_Counter == 1) MySoundBank.PlayCue("dalsaza");
            if (Splash_Counter == 120) FadeTo(state.Title);
        }

        /// <summary>
        /// Draws the coin rotated by Coin degrees with the logo unrotated on top, both centred on
        /// the screen.
        /// </summary>
        void Splash_Draw()
        {
            spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 360), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 360), null, Color.White, 0.0f, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
        }
        #endregion

        #region State TITLE
        /// <summary>
        /// Before Start, watches all four pads for Start or Back. After Start, passes input to
        /// Menu_Move once data is ready and no save is pending.
        /// </summary>
        void Title_Nav()
        {
            if (Press_Start)
            {
                //Incase back is pressed while creating unsaved profile
                if (!(GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed
                )) Back_Pressed = false;


                // Back_Pressed stays set from leaving the menu until the pad releases Back, so
                // that press cannot fall through to Exit.
                if (!Back_Pressed)
                {
                    // Pads are checked in order and the first one with Start pressed becomes
                    // Primary_Pad. The break also skips the Back check for later pads on that
                    // frame.
                    for (int h = 0; h < 4; h++)
                    {
                        Control = GamePad.GetState((PlayerIndex)h);
                        if (Control.Buttons.Start == ButtonState.Pressed)
                        {
                            // With save data, the table is reset to defaults and Check_Profile
                            // then runs LoadData on the following frames. Without it, the menu is
                            // ready at once.
                            if (Uses_Data)
                            {
                                Create_Set();
                                DataLoaded = false;
                                StorageDeviceSelected = false;
                            }
                            else DataLoaded = true;
                            // The pointer always starts on the first item after Start.
                            Menu_Selection = 0;
                            Press_Start = false;
                            Primary_Pad = h;
                            MySoundBank.PlayCue("click");
                            break;
                        }
                        // Back on a pad exits the game only while Back_Pressed is clear.
                        if (Control.Buttons.Back == ButtonState.Pressed && !Back_Pressed) Exit();
                    }
                }
            }
            else if (!Uses_Data || DataLoaded && Storage_Device != null && Storage_Device.IsConnected && SaveGameRequested == 0) Menu_Move();

            // Wrapped at 360 to keep the value small. Math.Sin takes radians, so the wrap point is
            // not a whole number of periods.
            Pulse += 0.1f;
            if (Pulse >= 360) Pulse -= 360;
        }

        /// <summary>
        /// Draws the title art, then either the pulsing "PRESS START" or the menu, and a Back hint
        /// whose label depends on Press_Start.
        /// </summary>
        void Title_Draw()
        {
            spriteBatch.Draw(image_title, Vector2.Zero, Color.White);
            // The scale is 0.75 + sin(Pulse)/20, so the text breathes between 0.70 and 0.80.
            if (Press_Start) spriteBatch.DrawString(Font, "PRESS START", new Vector2(640, 475), Color.Black, 0.0f, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2), 0.75f + ((float)Math.Sin(Pulse)) / 20, SpriteEffects.None, 0.0f);
            else if (DataLoaded && SaveGameRequested == 0) Menu_Draw();
            // The Back icon always shows: it exits the game before Start and returns to Press
            // Start afterwards.
            spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0.0f, new Vector2(0, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            if (Press_Start) spriteBatch.DrawString(Font, "EXIT", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Black, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            else spriteBatch.DrawString(Font, "NEW PROFILE", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Black, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Menu input for Primary_Pad. Up and Down move with wrap-around, A runs the selected item,
        /// and Back or B returns to Press Start. Each action fires only on a fresh press.
        /// </summary>
        void Menu_Move()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            // The stick counts only on the frame it leaves exactly zero, so holding it moves one
            // step, just like the D-pad.
            if (Control.DPad.Up == ButtonState.Pressed && Old_Control.DPad.Up == ButtonState.Released ||
                Control.ThumbSticks.Left.Y > 0.0f && Old_Control.ThumbSticks.Left.Y == 0.0f)
            {
                // When counting down from the top, the wrap depends on how many items are visible.
                Menu_Selection--;

                // The trial shows every item including "Unlock Full Game", and the full game hides
                // the last one. With five items the full game wraps from 0 to 3 and the trial
                // wraps to 4.
                if (Menu_Selection == -1)
                {
                    if (Guide.IsTrialMode) Menu_Selection = Menu_Items.Length - 1;
                    else Menu_Selection = Menu_Items.Length - 2;
                }
                MySoundBank.PlayCue("nav");
            }
            else if (Control.DPad.Down == ButtonState.Pressed && Old_Control.DPad.Down == ButtonState.Released ||
                Control.ThumbSticks.Left.Y < 0.0f && Old_Control.ThumbSticks.Left.Y == 0.0f)
            {
                // Going down wraps back to 0 past the last visible item, for example past index 3
                // in the full game.
                Menu_Selection++;
                if (Guide.IsTrialMode && Menu_Selection == Menu_Items.Length ||
                    !Guide.IsTrialMode && Menu_Selection == Menu_Items.Length - 1) Menu_Selection = 0;

                MySoundBank.PlayCue("nav");
            }
            else if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
            {
                // Sets every button to 0.9 and the first to 1.0, which matches Stage_Selected = 0,
                // so the Choose screen opens with its animation settled.
                if (Menu_Items[Menu_Selection] == "Play")
                {
                    for (int h = 0; h < 5; h++) Menu_Choose[h].Scale = 0.9f;
                    Menu_Choose[0].Scale = 1.0f;
                    Stage_Selected = 0;
                    FadeTo(state.Choose);
                }
                if (Menu_Items[Menu_Selection] == "Highscores")
                {
                    FadeTo(state.Highscores);
                }
                else if (Menu_Items[Menu_Selection] == "Music")
                {
                    // Muting uses the Music category volume, so any cue in that category follows
                    // the toggle, including music started later.
                    if (Music_Is_On)
                    {
                        Music_Is_On = false;
                        Volume_Music.SetVolume(0.0f);
                    }
                    else
                    {
                        Music_Is_On = true;
                        Volume_Music.SetVolume(1.0f);
                    }
                }
                else if (Menu_Items[Menu_Selection] == "See ALL our Games!")
                {
                    FadeTo(state.MIROVIA);
                }
                else if (Menu_Items[Menu_Selection] == "Awards and Accolades")
                {
                    FadeTo(state.Awards);
                }
                else if (Menu_Items[Menu_Selection] == "Unlock Full Game") Buy_Game();

                // The click plays for every A press on the menu, whatever item is selected.
                MySoundBank.PlayCue("click");
            }

            // Leaving the menu drops the storage state so the next Start chooses a device again.
            // Back_Pressed keeps the same Back press from exiting once Title_Nav is back in its
            // Press Start branch.
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                Press_Start = true;
                StorageDeviceSelected = false;
                Storage_Device = null;
                Storage_Container = null;
                Container_Result = null;
                MySoundBank.PlayCue("click");
                Back_Pressed = true;
            }
        }

        /// <summary>
        /// Draws the visible items 40 pixels apart from y = 475, showing the same number of items
        /// that Menu_Move allows, and adds the pointer beside the selected one.
        /// </summary>
        void Menu_Draw()
        {
            int x = 689;
            int Spacing = 40;
            int Top = 475;
            int Items_Shown = 0;
            if (Guide.IsTrialMode) Items_Shown = Menu_Items.Length;
            else Items_Shown = Menu_Items.Length - 1;


            for (int h = 0; h < Items_Shown; h++)
            {
                // The Music row shows its current setting as an "(on)" or "(off)" suffix.
                if (Menu_Items[h] == "Music")
                {
                    if (Music_Is_On) spriteBatch.DrawString(Font, Menu_Items[h] + " (on)", new Vector2(x, h * Spacing + Top), Color.Black, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                    else spriteBatch.DrawString(Font, Menu_Items[h] + " (off)", new Vector2(x, h * Spacing + Top), Color.Black, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
                else spriteBatch.DrawString(Font, Menu_Items[h], new Vector2(x, h * Spacing + Top), Color.Black, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);

                // The pointer sits left of the text and sways horizontally by sin(Pulse), at most
                // one pixel either way.
                if (h == Menu_Selection) spriteBatch.Draw(image_menu_pointer, new Vector2(x - image_menu_pointer.Width - 5 + (float)Math.Sin(Pulse), h * Spacing + Top - image_menu_pointer.Height / 2), Color.White);
            }
        }
        #endregion

        #region State CHOOSE

        /// <summary>
        /// Moves the highlight with the stick past 0.5 or with the D-pad, wrapping 0 to 4. A starts
        /// a stage or opens the purchase screen, the scale animation runs, and Back or B returns to
        /// Title.
        /// </summary>
        void Choose_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            // The stick fires only when it crosses the 0.5 threshold, so holding it moves one
            // step.
            if (Control.ThumbSticks.Left.Y > 0.5f && Old_Control.ThumbSticks.Left.Y <= 0.5f ||
                Control.DPad.Up == ButtonState.Pressed && Old_Control.DPad.Up == ButtonState.Released)
            {
                Stage_Selected--;
                if (Stage_Selected == -1) Stage_Selected = 4;
                MySoundBank.PlayCue("nav");
            }
            if (Control.ThumbSticks.Left.Y < -0.5f && Old_Control.ThumbSticks.Left.Y >= -0.5f ||
                Control.DPad.Down == ButtonState.Pressed && Old_Control.DPad.Down == ButtonState.Released)
            {
                Stage_Selected++;
                if (Stage_Selected == 5) Stage_Selected = 0;
                MySoundBank.PlayCue("nav");
            }


            // In trial mode stages 2 to 4 are locked, and A on them opens the purchase flow
            // instead of starting play.
            if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
            {
                if (Guide.IsTrialMode && Stage_Selected > 1) Buy_Game();
                else
                {
                    // Stage is set here, and Init_Level reads it when the fade lands on Play.
                    Stage = Stage_Selected;
                    FadeTo(state.Play);
                }
                MySoundBank.PlayCue("click");
            }


            // The selected button grows and the others shrink by 0.02 per frame, clamped to 1.0
            // and 0.9, so a full change takes 5 frames.
            for (int h = 0; h < 5; h++)
            {
                if (h == Stage_Selected)
                {
                    if (Menu_Choose[h].Scale < 1.0f)
                    {
                        Menu_Choose[h].Scale += 0.02f;
                        if (Menu_Choose[h].Scale > 1.0f) Menu_Choose[h].Scale = 1.0f;
                    }
                }
                else
                {
                    if (Menu_Choose[h].Scale > 0.9f)
                    {
                        Menu_Choose[h].Scale -= 0.02f;
                        if (Menu_Choose[h].Scale < 0.9f) Menu_Choose[h].Scale = 0.9f;
                    }
                }
            }

            // Leaving is edge-triggered on Back or B, like the menu.
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
            }
        }


        /// <summary>
        /// Draws the unselected buttons first and the selected one last so it sits on top. Each
        /// button gets a black copy over it whose opacity falls as it grows.
        /// </summary>
        void Choose_Draw()
        {
            spriteBatch.Draw(image_menu_back, Vector2.Zero, Color.White);

            for (int h = 0; h < image_menu.Length; h++)
            {
                if (h != Stage_Selected)
                {
                    spriteBatch.Draw(image_menu[h], new Vector2(640, Menu_Choose[h].Y), null, Color.White, 0.0f, new Vector2(image_menu[h].Width / 2, image_menu[h].Height / 2), Menu_Choose[h].Scale, SpriteEffects.None, 0.0f);
                    // Shade opacity is Lerp(0.25, 0, (Scale - 0.9) / 0.1). At scale 0.9 it is
                    // 0.25, at 0.95 it is 0.125, and at 1.0 the button is unshaded.
                    spriteBatch.Draw(image_menu[h], new Vector2(640, Menu_Choose[h].Y), null, Color.Black * MathHelper.Lerp(0.25f, 0f, (Menu_Choose[h].Scale - 0.9f) / 0.1f), 0.0f, new Vector2(image_menu[h].Width / 2, image_menu[h].Height / 2), Menu_Choose[h].Scale, SpriteEffects.None, 0.0f);
                    if (Guide.IsTrialMode && h > 1)
                    {
                        // The origin places the lock inside the button near its right edge. For a
                        // 600-pixel button, a 40-pixel lock and scale 1, the lock spans x = 875 to
                        // 915, while the button ends at 940.
                        spriteBatch.Draw(image_lock, new Vector2(640, Menu_Choose[h].Y), null, Color.White, 0.0f, new Vector2(image_lock.Width / 2 - image_menu[0].Width / 2 + image_lock.Width + 5, image_lock.Height / 2), Menu_Choose[h].Scale, SpriteEffects.None, 0.0f);
                        spriteBatch.Draw(image_lock, new Vector2(640, Menu_Choose[h].Y), null, Color.Black * MathHelper.Lerp(0.25f, 0f, (Menu_Choose[h].Scale - 0.9f) / 0.1f), 0.0f, new Vector2(image_lock.Width / 2 - image_menu[0].Width / 2 + image_lock.Width + 5, image_lock.Height / 2), Menu_Choose[h].Scale, SpriteEffects.None, 0.0f);
                    }
                }
            }


            // The selected button is drawn again after the loop so it overlaps its neighbours.
            spriteBatch.Draw(image_menu[Stage_Selected], new Vector2(640, Menu_Choose[Stage_Selected].Y), null, Color.White, 0.0f, new Vector2(image_menu[Stage_Selected].Width / 2, image_menu[Stage_Selected].Height / 2), Menu_Choose[Stage_Selected].Scale, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_menu[Stage_Selected], new Vector2(640, Menu_Choose[Stage_Selected].Y), null, Color.Black * MathHelper.Lerp(0.25f, 0f, (Menu_Choose[Stage_Selected].Scale - 0.9f) / 0.1f), 0.0f, new Vector2(image_menu[Stage_Selected].Width / 2, image_menu[Stage_Selected].Height / 2), Menu_Choose[Stage_Selected].Scale, SpriteEffects.None, 0.0f);

            if (Guide.IsTrialMode && Stage_Selected > 1)
            {
                spriteBatch.Draw(image_lock, new Vector2(640, Menu_Choose[Stage_Selected].Y), null, Color.White, 0.0f, new Vector2(image_lock.Width / 2 - image_menu[0].Width / 2 + image_lock.Width + 5, image_lock.Height / 2), Menu_Choose[Stage_Selected].Scale, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(image_lock, new Vector2(640, Menu_Choose[Stage_Selected].Y), null, Color.Black * MathHelper.Lerp(0.25f, 0f, (Menu_Choose[Stage_Selected].Scale - 0.9f) / 0.1f), 0.0f, new Vector2(image_lock.Width / 2 - image_menu[0].Width / 2 + image_lock.Width + 5, image_lock.Height / 2), Menu_Choose[Stage_Selected].Scale, SpriteEffects.None, 0.0f);
            }

            // A and B hints sit in the bottom corners.
            spriteBatch.Draw(image_control_a, new Vector2(1152, 648), null, Color.White, 0.0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_control_b, new Vector2(128, 648), null, Color.White, 0.0f, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
        }
        #endregion

        #region State MIROVIA

        /// <summary>
        /// Runs each time a fade lands on MIROVIA. ContentManager returns already-loaded assets
        /// from its cache, so later visits reuse the textures. It starts the carousel on the middle
        /// cover and sizes the thumbnail strip.
        /// </summary>
        void MIROVIA_Init()
        {
            image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
            image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
            image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
            for (int h = 0; h < image_covers.Length; h++) image_covers[h] = Content.Load<Texture2D>("MIROVIA/cover (" + h + ")");
            // Integer division picks the middle cover: 61 / 2 = 30.
            MIROVIA.Image = image_covers.Length / 2;
            // Each thumbnail gets an equal share of 1152 pixels: 1152 / 61 = 18 by integer
            // division, which gives a scale of 18 / 1280.
            MIROVIA.Width = 1152 / image_covers.Length;
            MIROVIA.Scale = (float)MIROVIA.Width / 1280;
        }

        /// <summary>
        /// Runs the slide animation first, then starts a new slide or changes the zoom from
        /// Primary_Pad, then steps the zoom counter toward its target.
        /// </summary>
        void MIROVIA_Nav()
        {

            Control = GamePad.GetState((PlayerIndex)Primary_Pad);


            // During a slide, Move_Duration falls by |Move_Speed| each frame while Move_Amount
            // shifts the row by Move_Speed. The slide ends only if Duration_Max is a multiple of
            // the speed, so that the countdown lands exactly on zero.
            if (MIROVIA.Move_Duration > 0)
            {
                MIROVIA.Move_Duration -= Math.Abs(MIROVIA.Move_Speed);
                MIROVIA.Move_Amount += MIROVIA.Move_Speed;

                if (MIROVIA.Move_Duration == 0)
                {
                    // A negative speed, from Right or the stick pushed right, moves to the next
                    // cover and wraps 60 to 0. A positive speed moves back and wraps 0 to 60.
                    if (MIROVIA.Move_Speed < 0)
                    {
                        MIROVIA.Image++;
                        if (MIROVIA.Image > image_covers.Length - 1) MIROVIA.Image = 0;
                    }
                    else
                    {
                        MIROVIA.Image--;
                        if (MIROVIA.Image < 0) MIROVIA.Image = image_covers.Length - 1;
                    }
                    // The index change replaces the offset the row had moved, so the row snaps
                    // back to its resting layout around the new cover.
                    MIROVIA.Move_Amount = 0;
                }
            }
            else MIROVIA.Move_Amount = 0;



            // A new slide starts only when none is running and the zoom has fully closed. Holding
            // a direction has no edge check, so it starts another slide as soon as one finishes.
            if (Control.DPad.Left == ButtonState.Pressed)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.DPad.Right == ButtonState.Pressed)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.ThumbSticks.Left.X != 0.0f)
            {
                // Any stick deflection picks a direction by sign and uses the stick speed instead
                // of the D-pad speed.
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    if (Control.ThumbSticks.Left.X < 0.0f)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                    if (Control.ThumbSticks.Left.X > 0.0f)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                }
            }
            else if (Control.Buttons.Back == ButtonState.Pressed)
            {
                // Back closes the zoom when idle and zoomed. Otherwise it leaves for Title, but
                // only once the zoom has fully collapsed.
                if (Old_Control.Buttons.Back == ButtonState.Released)
                {
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed) MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0) FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                }
            }
            else if (Control.Buttons.A == ButtonState.Pressed)
            {
                // A toggles zoom, but only between slides and on a fresh press.
                if (MIROVIA.Move_Duration == 0 && Old_Control.Buttons.A == ButtonState.Released)
                {
                    if (!MIROVIA.Is_Zoomed)
                    {
                        MIROVIA.Is_Zoomed = true;
                        MIROVIA.Zoom_Timer = 0;
                    }
                    else MIROVIA.Is_Zoomed = false;
                    MySoundBank.PlayCue("click");
                }
            }
            else if (Control.Buttons.B == ButtonState.Pressed)
            {
                if (Old_Control.Buttons.B == ButtonState.Released)
                {
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed) MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0) FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                }
            }

            // Zoom_Timer climbs to Zoom_Timer_Max while zoomed and falls back to 0 afterwards, one
            // step per frame.
            if (MIROVIA.Is_Zoomed)
            {
                if (MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max) MIROVIA.Zoom_Timer++;
            }
            else if (MIROVIA.Zoom_Timer > 0) MIROVIA.Zoom_Timer--;

        }

        /// <summary>
        /// Draws the background, the spinning coin and logo, the title bar, the row of covers, the
        /// thumbnail strip with its arrow, the control hints and, when zooming, the enlarged cover
        /// on top.
        /// </summary>
        void MIROVIA_Draw()
        {
            int Y;
            int Strip_Y = 154;

            spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);
            spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 360 + 107), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 360 + 107), null, Color.White, 0.0f, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0.0f);


            spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 72), Color.White);
            // The caption is centred in the bar using the width of the current cover's title.
            spriteBatch.DrawString(Font, Titles[MIROVIA.Image], new Vector2(640, 72 + image_mirovia_bar.Height / 2), Color.White, 0.0f, new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);

            // The carousel row is centred at y = 300. Cover h sits at x = 640 + (h - Image) *
            // Duration_Max + Move_Amount, so Duration_Max also serves as the spacing in pixels.
            Y = 300;
            for (int h = 0; h < image_covers.Length; h++)
            {
                // During a slide the outgoing cover shrinks from 0.3 and the incoming neighbour
                // grows to 0.3, both following Move_Duration / Duration_Max.
                if (MIROVIA.Move_Duration > 0)
                {
                    // Base scale is 0.25 - 0.0001 * distance from the centre. A cover 400 pixels
                    // away draws at 0.21.
                    if (h == MIROVIA.Image)
                        spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), MathHelper.Lerp(0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), 0.3f, (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0.0f);
                    else if (MIROVIA.Move_Amount < 0 && h == MIROVIA.Image + 1)
                        spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0.0f);
                    else if (MIROVIA.Move_Amount > 0 && h == MIROVIA.Image - 1)
                        spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0.0f);
                    else spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0.0f);
                }
                else spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0.0f);
            }

            // When no slide is running, the current cover is drawn again at 0.3 on top of the row.
            if (MIROVIA.Move_Duration == 0) spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(640, Y), null, Color.White, 0.0f, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.3f, SpriteEffects.None, 0.0f);
            else
            {
                // During a slide, the incoming neighbour is drawn again on top, chosen by the
                // slide direction.
                int h;
                if (MIROVIA.Move_Speed < 0) h = MIROVIA.Image + 1;
                else h = MIROVIA.Image - 1;
                // Wraps the incoming neighbour's index at the ends of the list, matching the wrap
                // in MIROVIA_Nav.
                if (h < 0) h = image_covers.Length - 1;
                // The wrap keeps the index within image_covers when the slide crosses the ends of
                // the list.
                if (h > image_covers.Length - 1) h = 0;
                spriteBatch.Draw(image_covers[h], new Vector2(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, Y), null, Color.White, 0.0f, new Vector2(image_covers[h].Width / 2, image_covers[h].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + h * MIROVIA.Duration_Max - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0.0f);
            }


            // Thumbnails are left-aligned from x = 64 in slots of MIROVIA.Width pixels, all at
            // MIROVIA.Scale.
            for (int h = 0; h < image_covers.Length; h++)
            {
                spriteBatch.Draw(image_covers[h], new Vector2(64 + h * MIROVIA.Width, Strip_Y), null, Color.White, 0.0f, new Vector2(0, image_covers[h].Height / 2), MIROVIA.Scale, SpriteEffects.None, 0.0f);
            }

            // The arrow points at the current cover's thumbnail, one slot of MIROVIA.Width per
            // index.
            spriteBatch.Draw(image_mirovia_arrow, new Vector2(64 + image_covers[0].Width / 2 * MIROVIA.Scale + MIROVIA.Image * MIROVIA.Width, Strip_Y + image_covers[0].Height / 2 * MIROVIA.Scale), null, Color.LightGreen, 0.0f, new Vector2(image_mirovia_arrow.Width / 2, 0), 1.0f, SpriteEffects.None, 0.0f);
            // The control strip is bottom-aligned at y = 648, and the Back label is right-aligned
            // to the left of its icon.
            spriteBatch.Draw(image_mirovia_controls, new Vector2(640, 648 - image_mirovia_controls.Height), null, Color.White, 0.0f, new Vector2(image_mirovia_controls.Width / 2, 0), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0.0f, new Vector2(0, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            // The zoomed cover is interpolated by Zoom_Timer / Zoom_Timer_Max, from the row
            // position at scale 0.3 to the screen centre at scale 1.
            if (MIROVIA.Zoom_Timer > 0) spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(640, Y), new Vector2(640, 360), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), null, Color.White, 0.0f, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), MathHelper.Lerp(0.3f, 1, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0.0f);

        }
        #endregion

        #region State AWARDS

        /// <summary>
        /// Scrolls the comment list with the left stick when it is taller than the 576-pixel view,
        /// and leaves for Title on Back or B.
        /// </summary>
        void Awards_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            // Each line takes 28 pixels. For example, 100 lines are 2800 pixels and would scroll.
            if (Comments.Length * 28 > 576)
            {
                // Full stick deflection moves 10 pixels per frame. Pushing up raises Award_Y,
                // which moves the text down toward the start.
                Award_Y += Control.ThumbSticks.Left.Y * 10;
                // The offset stays between 576 - 28 * lines and 0. With 100 lines that range is
                // -2224 to 0, which stops the last line at the bottom of the view.
                Award_Y = MathHelper.Clamp(Award_Y, -28 * Comments.Length + 576, 0);
            }

            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
            }
        }

        /// <summary>
        /// Draws each comment at y = 72 + 28h + Award_Y and skips lines above the top. Arrow
        /// markers show when more text lies above or below, and a stick icon appears when scrolling
        /// is possible.
        /// </summary>
        void Awards_Draw()
        {
            for (int h = 0; h < Comments.Length; h++)
            {
                if (72 + 28 * h + Award_Y > 0 && 72 + 28 * h + Award_Y < 1280)
                    spriteBatch.DrawString(Font, Comments[h], new Vector2(128 + image_control_left_stick.Width / 2 + 15, 72 + 28 * h + Award_Y), Color.White, 0.0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.0f);
            }
            // The up arrow appears once the list has scrolled away from its start.
            if (Award_Y < 0) spriteBatch.Draw(image_menu_pointer, new Vector2(128, 72), null, Color.White, MathHelper.ToRadians(-90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            // The down arrow appears while the list still extends past the 576-pixel view.
            if (Comments.Length * 28 + Award_Y > 576) spriteBatch.Draw(image_menu_pointer, new Vector2(128, 648), null, Color.White, MathHelper.ToRadians(90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            // The stick icon moves 10 pixels opposite to Y, so it follows the stick on screen.
            if (Comments.Length * 28 > 576) spriteBatch.Draw(image_control_left_stick, new Vector2(128, 360 + Control.ThumbSticks.Left.Y * -10), null, Color.White, 0.0f, new Vector2(image_control_left_stick.Width / 2, image_control_left_stick.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

        }
        #endregion

        #region State GAME

        /// <summary>
        /// Play input for Primary_Pad: disconnect handling, pause and the pause-menu controls,
        /// censoring or the end-of-stage choices, face animation, advancing the speech, and the
        /// quit prompt.
        /// </summary>
        void Play_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);
            // A disconnected pad raises a message box. Error.Show then halts all navigation until
            // it is dismissed.
            if (!Control.IsConnected)
                Error_Call((PlayerIndex)Primary_Pad, "GAMEPAD " + (Primary_Pad + 1) + " DISCONNECTED", "Your Xbox 360 Gamepad has become disconnected!", new List<string>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Alert);



            if (!Pause)
            {
                // Start pauses only when A is not held, and the pause video starts at the same
                // time.
                if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released &&
                    Control.Buttons.A == ButtonState.Released)
                {
                    Pause_Game();
                    MySoundBank.PlayCue("click");
                    player.Play(video);
                }
            }
            else
            {
                // On the pause screen, Start or B resumes and A toggles the video's sound.
                if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released ||
                    Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
                {
                    Old_Control = Control; //stop b from quitting game on release
                    UnPause_Game();
                    MySoundBank.PlayCue("click");
                }
                else if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
                {
                    // The volume flips between exactly 1 and 0, and Play_Draw shows the matching
                    // icon.
                    if (player.Volume == 1.0f) player.Volume = 0.0f;
                    else player.Volume = 1.0f;
                    MySoundBank.PlayCue("click");
                }

                // Drives the blinking "PAUSE" label.
                Pause_Counter++;
                if (Pause_Counter > 30) Pause_Counter = 0;
            }


            if (!Pause)
            {

                // After a win, A replays the same stage through the fade to Play and Init_Level. B
                // returns to Choose and restarts the title music at once, before the fade.
                if (Win)
                {
                    if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
                    {
                        FadeTo(state.Play);
                        MySoundBank.PlayCue("click");
                    }
                    if (Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
                    {
                        FadeTo(state.Choose);
                        Music.Stop(AudioStopOptions.Immediate);
                        Music = MySoundBank.GetCue("title");
                        Music.Play();
                        MySoundBank.PlayCue("click");
                    }
                }
                else
                {
                    // While A is held, a censor cue starts whenever none is playing, so a long
                    // hold restarts the sound after each cue ends. The voice and music stay muted
                    // until A is released and Censor_Stop runs.
                    if (Control.Buttons.A == ButtonState.Pressed)
                    {
                        if (!Censor.IsPlaying)
                        {
                            Censor = MySoundBank.GetCue("censor");
                            Censor.Play();
                            MediaPlayer.Volume = 0.0f;
                            Volume_Music.SetVolume(0.0f);
                        }
                    }
                    else Censor_Stop();
                }

                // The face animates on every unpaused frame, including after a win, when only the
                // mouth and the blink change.
                Face_Move();


                // Voice_Wait counts down even while a clip is playing, so the check below can pass
                // as soon as a clip ends.
                if (Voice_Wait > 0) Voice_Wait--;
                // With ||, mediaPlayerStalled is called only when the player is not Stopped, but
                // it runs before the Voice_Wait test, so it counts frames during the wait too.
                if (!Win && (MediaPlayer.State == MediaState.Stopped || mediaPlayerStalled()) && Voice_Wait == 0) Text_Advance();
                // Read after the advance so the mouth follows the clip that is now playing.
                MediaPlayer.GetVisualizationData(Vis);
            }




            // Back opens the quit prompt. Error_Show stops the media and fades to Title if the
            // second button is chosen.
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released)
            {
                Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", new List<string>() { "Keep Playing", "Return To Title Screen" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                MySoundBank.PlayCue("click");
            }
        }

        /// <summary>
        /// Unpaused, it draws the stage, the A hint, the face, the text box with its lines, and the
        /// end buttons after a win. Paused by Start, it draws the video with its controls. Paused
        /// by the Guide, it draws nothing over the black clear.
        /// </summary>
        void Play_Draw()
        {
            if (!Pause)
            {
                spriteBatch.Draw(image_stage[Stage], Vector2.Zero, Color.White);
                // The big A hint shows only while censoring is still possible.
                if (!Win) spriteBatch.Draw(image_big_a, new Vector2(1152, 72), null, Color.White, 0.0f, new Vector2(image_big_a.Width, 0), 1.0f, SpriteEffects.None, 0.0f);
                Face_Draw();
                spriteBatch.Draw(image_text_back, new Vector2(640, 587), null, Color.White, 0.0f, new Vector2(image_text_back.Width / 2, image_text_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

                // Lines are drawn 25 pixels apart from y = 523 at scale 0.72.
                for (int h = 0; h < Text.Count; h++)
                    spriteBatch.DrawString(Font, Text[h], new Vector2(128, 523 + h * 25), Color.White, 0.0f, Vector2.Zero, 0.72f, SpriteEffects.None, 0.0f);
                // After a win the text list is empty, so the buttons image has the box to itself.
                if (Win) spriteBatch.Draw(image_buttons, new Vector2(640, 587), null, Color.White, 0.0f, new Vector2(image_buttons.Width / 2, image_buttons.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            }
            else if (!Guide_Paused)
            {
                // A new frame is fetched only while the video is playing or paused. After it
                // stops, the last fetched texture is drawn.
                if (player.State != MediaState.Stopped) videoTexture = player.GetTexture();
                if (videoTexture != null)
                    spriteBatch.Draw(videoTexture, new Vector2(640, 360), null, Color.White, 0.0f, new Vector2(videoTexture.Width / 2, videoTexture.Height / 2), 1.0f, SpriteEffects.None, 0.0f);


                // The bar and labels sit level with the bottom edge of the video, at y = 360 +
                // video.Height / 2.
                spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 360 + video.Height / 2 - image_mirovia_bar.Height / 2), Color.White);
                // "PAUSE" is drawn on the first 15 of every 31 frames.
                if (Pause_Counter < 15) spriteBatch.DrawString(Font, "PAUSE", new Vector2(640 - Font.MeasureString("PAUSE").X / 2, 360 + video.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 360 + video.Height / 2 - image_control_b.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "RETURN TO GAME", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("RETURN TO GAME").X, 360 + video.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(image_control_back, new Vector2(128, 360 + video.Height / 2 - image_control_back.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "QUIT GAME", new Vector2(128 + image_control_back.Width + 5, 360 + video.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);

                spriteBatch.Draw(image_video_title, new Vector2(640, 72), null, Color.White, 0.0f, new Vector2(image_video_title.Width / 2, 0), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(image_control_a, new Vector2(128 + image_control_a.Width / 2, 72 + image_control_a.Height / 2), null, Color.White, 0.0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                // The icon shows the video's mute state toggled by A.
                if (player.Volume == 0) spriteBatch.Draw(image_volume0, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0.0f, new Vector2(0, image_volume0.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                else spriteBatch.Draw(image_volume1, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0.0f, new Vector2(0, image_volume1.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            }
        }



        /// <summary>
        /// Moves to the next line: clears the text, and when Part reaches the clip count, sets Win
        /// and stops any censoring. Otherwise it sets that Part's text, plays its clip and gives it
        /// 60 frames. For the actor stage, with 11 clips, Parts 1 to 10 play clips 1 to 10 and Part
        /// 11 wins.
        /// </summary>
        void Text_Advance()
        {
            Part++;
            Text = new List<string>();





            // These counts equal the lengths of Stage0 to Stage4. Changing a clip count means
            // changing both the array and this test, or Stage?[Part] goes out of range.
            if (Stage == 0 && Part == 9 || /* Reporter */
                Stage == 1 && Part == 15 || /* Warrior */
                Stage == 2 && Part == 14 || /* Teacher */
                Stage == 3 && Part == 11 || /* Actor */
                Stage == 4 && Part == 23)   /* President */
            {
                // Censoring is stopped so the voice volume is restored and the sound does not
                // continue over the end screen.
                Win = true;
                Censor_Stop();
            }
            else
            {
                if (Stage == 0)
                {
                    if (Part == 1) 
                    {
                        Text.Add("The goal of the game is to, and I'm reading this directly from their press release I have in front of");
                        Text.Add("me, 'To get creative with the censor button.'");
                    }
                    else if (Part == 2) 
                    {
                        Text.Add("The game features just one button.  You simple press A anytime to censor the speaker.  A");
                        Text.Add("function I wish I had available when my ex-boyfriend calls me at 3:00am in the morning.");
                    }
                    else if (Part == 3) Text.Add("You can press A as often as you want and for as long as you want.");
                    else if (Part == 4) 
                    {
                        Text.Add("When I interviewed Tin Cup and told them I don't see the point of the game, they had this");
                        Text.Add("to say.");
                    }
                    else if (Part == 5)
                    {
                        Text.Add("'You're supposed to make your own comedic moments by censoring the dialogue at just the");
                        Text.Add("right spots.  Most people would approach this game by having you censor out key words that");
                        Text.Add("shouldn't be there.  That sounds typical and safe, but we found the game was better if you can");
                        Text.Add("censor anything.  If you do it just right, you'll get a chuckle.  It's not easy and you need to have a");
                        Text.Add("sense of timing, but it plays better if the censoring is in the hands of the player.'");
                    }
                    else if (Part == 6) Text.Add("The game features 5 stages in different and unique scenarios.");
                    else if (Part == 7)
                    {
                        Text.Add("Well there you have it.  More material for bloggers.  I'm sure they're keyboards are heating up");
                        Text.Add("as we speak.");
                    }
                    else if (Part == 8)
                    {
                        Text.Add("And Tom if you're listening, you're not getting your CD collection back.  The years 2013 and CD's");
                        Text.Add("are dead, move on, I'm throwing them out.");
                    }

                    // The clip index equals Part, so clip Part + 1 by asset name plays with the
                    // text set above.
                    MediaPlayer.Play(Stage0[Part]);
                }

                if (Stage == 1)
                {
                    if (Part == 1) Text.Add("Like many of you, my wife and children were taken from me.");
                    else if (Part == 2)
                    {
                        Text.Add("I was left for dead in the plains of Aaron.  I crawled back from the shadows of hell, for one");
                        Text.Add("reason.  To stand here my brothers, as your brother.");
                    }
                    else if (Part == 3) Text.Add("We all have lost someone close to us and today they fight by our side.");
                    else if (Part == 4) Text.Add("Their spirits dance in the wind, their souls peer down on us from the sky.");
                    else if (Part == 5) Text.Add("We don't fight for our lost ones, with fight with them.");
                    else if (Part == 6) Text.Add("The enemy is vast.  They outnumber us.  But there's one thing the enemy doesn't have.  Heart!");
                    else if (Part == 7)
                    {
                        Text.Add("I'm willing to die for justice.  I'm willing to die for the ones I love.  I'm honored to die next to");
                        Text.Add("you, my brothers.");
                    }
                    else if (Part == 8)
                    {
                        Text.Add("This is our time.  Our time to tell the enemy we won't back down.  This is our time to tell the");
                        Text.Add("enemy our wives and children are theirs no more.");
                    }
                    else if (Part == 9) Text.Add("Together we'll make them pay.  This moment will remain in history as ours.");
                    else if (Part == 10) Text.Add("Win or lose, live or die, the gods above will remember that we were a nation built on courage.");
                    else if (Part == 11) Text.Add("Now let's make the ground tremble.  Let's make the world shake.");
                    else if (Part == 12) Text.Add("Raise your weapons and prepare yourselves for glory.");
                    else if (Part == 13)
                    {
                        Text.Add("If you find yourself in a place covered in roses and sunlight, don't fear, because you're already");
                        Text.Add("dead.");
                    }
                    else if (Part == 14) Text.Add("Men, let's march now, to battle we go!");
                    // As for the reporter, clip index Part goes with the text set above.
                    MediaPlayer.Play(Stage1[Part]);
                }
                if (Stage == 2)
                {
                    if (Part == 1) Text.Add("Wow, don't act so excited, are you kids sleeping out there?  Anyways, let's get started.");
                    else if (Part == 2)
                    {
                        Text.Add("Does anyone know how many bones are in the human body?  Anybody?  Nobody?  The answer");
                        Text.Add("is 206 in an adult and 300 in a child.");
                    }
                    else if (Part == 3)
                    {
                        Text.Add("Why would a child have more bones than an adult?  Any guesses?  None?  Because as the uh,");
                        Text.Add("child matures into an adult some of the bones fuse together.");
                    }
                    else if (Part == 4)
                    {
                        Text.Add("Most of you see light as something that's either on or off.  You turn on a light, the room is lit up.");
                        Text.Add("That's because light travels faster than the human eye can see.  When you turn on a light in a");
                        Text.Add("room the light isn't instantaneous, it looks that way.");
                    }
                    else if (Part == 5) Text.Add("Can anyone tell me how fast light travels?  Anyone?  No...?");
                    else if (Part == 6) Text.Add("Uh, light travels 186,000 miles per second.");
                    else if (Part == 7)
                    {
                        Text.Add("Uh, the problem with that answer is it's just too fast to really put into perspective.  At a certain");
                        Text.Add("point it goes beyond what we can imagine.");
                    }
                    else if (Part == 8)
                    {
                        Text.Add("Uh, ok, another fun fact.  10% of all humans ever in existence live on earth today.  How's that");
                        Text.Add("possible?  To start there's nearly 7 billion people currently on the planet.  How many people");
                        Text.Add("were there in 1950?");
                    }
                    else if (Part == 9)
                    {
                        Text.Add("Any guess, any at all?  No... ok.  There was just over 2.5 billion.");
                    }
                    else if (Part == 10)
                    {
                        Text.Add("How many people were there in 1800?  Uh, well a, an estimated 900 million.  Not billion, million.");
                        Text.Add("That's a huge difference.");
                    }
                    else if (Part == 11) Text.Add("You see, in a relatively short time the human population exploded.");
                    else if (Part == 12) Text.Add("Some estimate that the earth's population will be, uh, around 10 billion by the year 2050.");
                    else if (Part == 13)
                    {
                        Text.Add("Alright that's enough fun facts for now.  Uh, now if everyone can open your text books to page");
                        Text.Add("151 we can begin out lesson for today.");
                    }
                    // Plays the clip for this Part of the teacher stage.
                    MediaPlayer.Play(Stage2[Part]);
                }
                if (Stage == 3)
                {
                    if (Part == 1) Text.Add("I shall like to thank the production crew, producers, the writers...");
                    else if (Part == 2)
                    {
                        Text.Add("My family for putting up with all the long nights.  My wife... darling I know it seemed like an");
                        Text.Add("eternity, but it's done now, we've done it.");
                    }
                    else if (Part == 3) Text.Add("I'd like to thank my children who I didn't see during production for months at a time.");
                    else if (Part == 4) Text.Add("Working on this film was one of the greatest and most challenging experiences of my life.");
                    else if (Part == 5) Text.Add("It's hard to put into words the emotional toll a film like this takes on one's soul.");
                    else if (Part == 6) Text.Add("I'm glad it's over and I'm glad I've done it.");
                    else if (Part == 7) Text.Add("Oh dear I'm running out of time here...");
                    else if (Part == 8) Text.Add("Thank you to Tony, the director for believing in me.");
                    else if (Part == 9) Text.Add("He took a big chance casting me in this role.  Thank you for believing in me.");
                    else if (Part == 10) Text.Add("Thank you to anyone I missed.  This really is a dream come true.");
                    // Plays the clip for this Part of the actor stage.
                    MediaPlayer.Play(Stage3[Part]);
                }
                if (Stage == 4)
                {
                    if (Part == 1) Text.Add("Three major banks are on the brink of collapse.");
                    else if (Part == 2) Text.Add("When you go to your bank tomorrow, there may not be money in there for you to take out.");
                    else if (Part == 3) Text.Add("I've been told, even if one of these banks fail it could plunge America into another depression.");
                    else if (Part == 4)
                    {
                        Text.Add("Wall Street has made one too many bad bets and now you, the American people, are the ones");
                        Text.Add("that have to pick up the bill.");
                    }
                    else if (Part == 5)
                    {
                        Text.Add("Now these banks say they're too big to fail.  They say if we don't act now we could be plunged");
                        Text.Add("into another depression.");
                    }
                    else if (Part == 6)
                    {
                        Text.Add("Congress is being asked to sign a bill that would effectively give these banks 800 billion dollars of");
                        Text.Add("tax payers money.");
                    }
                    else if (Part == 7)
                    {
                        Text.Add("Now I won't deny that this is a troubling time for all of us.  The challenges we face to piece our");
                        Text.Add("financial system back together will be difficult to say the least.");
                    }
                    else if (Part == 8)
                    {
                        Text.Add("But let me be perfectly clear.  The American people shouldn't have to pay for the reckless");
                        Text.Add("behavior of a few on Wall Street.  If this bill is passed it would be the greatest crime this country");
                        Text.Add("has ever seen.");
                    }
                    else if (Part == 9) Text.Add("It's time for us to take action, but not like this, this bill is not the answer.");
                    else if (Part == 10)
                    {
                        Text.Add("Since the beginning of the year we have seen over 500,000 families lose their homes.  The");
                        Text.Add("American people have suffered enough.");
                    }
                    else if (Part == 11)
                    {
                        Text.Add("Frankly, I find it criminal that these banks hold our financial system hostage while they demand");
                        Text.Add("billions from the very people they stole from.");
                    }
                    else if (Part == 12)
                    {
                        Text.Add("If you want the sun to rise on an America strong and free, then you must demand more from");
                        Text.Add("Washington.");
                    }
                    else if (Part == 13)
                    {
                        Text.Add("Write, call, e-mail, do whatever it takes to let your government representatives know that this is");
                        Text.Add("not what you want.");
                    }
                    else if (Part == 14) Text.Add("Believe me when I say Wall Street and the banks will survive without 800 billion in assistance.");
                    else if (Part == 15) Text.Add("Where's the people's bailout?  Who's going to bailout the people that lost their homes?");
                    else if (Part == 16)
                    {
                        Text.Add("We have to come together as a community, as a nation, and help out our neighbors.  Don't turn");
                        Text.Add("a blind eye to someone in need.");
                    }
                    else if (Part == 17) Text.Add("That's how we're going to get through this, together and united.");
                    else if (Part == 18)
                    {
                        Text.Add("Stand strong as a community, stand with me and let's turn our economy around without a");
                        Text.Add("handout to Wall Street.");
                    }
                    else if (Part == 19)
                    {
                        Text.Add("This is not the last time you will hear me talk about this issue.  This will take many years to");
                        Text.Add("correct.");
                    }
                    else if (Part == 20)
                    {
                        Text.Add("The road is long and hard and the simple fact of the matter is that there may be no easy way");
                        Text.Add("out.  No bailout will turn this around.  Only the will of every last American can change our");
                        Text.Add("course.");
                    }
                    else if (Part == 21) Text.Add("Now for all of you willing to fight this bailout plan, I thank you.");
                    else if (Part == 22) Text.Add("May god bless you and may god bless America.");
                    // Plays the clip for this Part of the president stage.
                    MediaPlayer.Play(Stage4[Part]);
                }
                // Every new clip gets 60 frames before its end is tested.
                Voice_Wait = 60;

            }
        }

        /// <summary>
        /// Undoes the mute from Play_Nav. It acts only while the censor cue is playing, restores
        /// the voice to 0.25 and the music only if it is switched on, and takes a fresh cue because
        /// a stopped one cannot replay.
        /// </summary>
        void Censor_Stop()
        {
            if (Censor.IsPlaying)
            {
                Censor.Stop(AudioStopOptions.Immediate);
                Censor = MySoundBank.GetCue("censor");
                MediaPlayer.Volume = 0.25f;
                if (Music_Is_On) Volume_Music.SetVolume(1.0f);
            }
        }

        /// <summary>
        /// Sets the mouth opening from the audio spectrum, moves the pupils toward targets chosen
        /// on timers (not after a win), eases them there, and toggles blinking on a separate timer.
        /// </summary>
        void Face_Move()
        {

            // Five mouth steps. The first two are equal, so quiet sound keeps the mouth at 0.1.
            float[] Mouth_Scales = { 0.1f, 0.1f, 0.25f, 0.5f, 1f };
            float Amplitude = Vis.Frequencies.Sum();


            Amplitude = MathHelper.Clamp(Amplitude, 0, 100f);
            // The index is (int)Lerp(0, 4, Amplitude / 100). An amplitude of 30 gives 1.2, index
            // 1, scale 0.1; 60 gives 2.4, index 2, scale 0.25. Only 100 reaches index 4 and a full
            // opening.
            Face.Mouth_Scale = Mouth_Scales[(int)MathHelper.Lerp(0, 4, Amplitude / 100)];


            if (!Win) //Don't move eyes if you won
            {
                Face.Eye_Wait--;
                if (Face.Eye_Wait <= 0)
                {
                    int Angle;
                    int Distance;
                    // Stages 1 to 3 jump to a random angle from Eye_Angles at a random distance,
                    // up to 20 pixels on stage 1 and 5 on the others, then wait 60 to 300 frames.
                    if (Stage != 0 && Stage != 4)
                    {
                        // GetRandomInteger(0, Count - 1) picks an index into Eye_Angles.
                        Angle = Face.Eye_Angles[MyMath.GetRandomInteger(0, Face.Eye_Angles.Count - 1)];

                        if (Stage == 1) Distance = MyMath.GetRandomInteger(0, 20);
                        else if (Stage == 2) Distance = MyMath.GetRandomInteger(0, 5);
                        else Distance = MyMath.GetRandomInteger(0, 5);
                        Face.Target_Left = Face.Original_Left + MyMath.GetVector(MathHelper.ToRadians(Angle)) * Distance;
                        Face.Target_Right = Face.Original_Right + MyMath.GetVector(MathHelper.ToRadians(Angle)) * Distance;
                        Face.Eye_Wait = MyMath.GetRandomInteger(60, 300);
                    }
                    else
                    {
                        // Stages 0 and 4 alternate: one timer looks away and the next returns to
                        // centre.
                        if (Face.Eye_Center)
                        {
                            Face.Eye_Center = false;
                            Angle = Face.Eye_Angles[MyMath.GetRandomInteger(0, Face.Eye_Angles.Count - 1)];

                            // The reporter always looks 5 pixels away. The president looks 8
                            // pixels at 180 degrees and a random 1 to 10 pixels at other angles.
                            if (Stage == 0) Distance = 5;
                            else
                            {
                                if (Angle == 180) Distance = 8;
                                else Distance = MyMath.GetRandomInteger(1, 10);
                            }

                            // Both pupils move by the same offset from their rest points, so the
                            // eyes stay parallel.
                            Face.Target_Left = Face.Original_Left + MyMath.GetVector(MathHelper.ToRadians(Angle)) * Distance;
                            Face.Target_Right = Face.Original_Right + MyMath.GetVector(MathHelper.ToRadians(Angle)) * Distance;
                            // Look-away times: 20 frames for the reporter, and 30 frames at 180
                            // degrees or 60 to 300 otherwise for the president.
                            if (Stage == 0) Face.Eye_Wait = 20; //Reporter
                            if (Stage == 4) //President
                            {
                                if (Angle == 180) Face.Eye_Wait = 30;
                                else Face.Eye_Wait = MyMath.GetRandomInteger(60, 300);
                            }
                        }
                        else
                        {
                            // Back to centre, where the reporter stays 300 to 600 frames and the
                            // president 120 to 300.
                            Face.Eye_Center = true;
                            Face.Target_Left = Face.Original_Left;
                            Face.Target_Right = Face.Original_Right;
                            if (Stage == 0) Face.Eye_Wait = MyMath.GetRandomInteger(300, 600);
                            else Face.Eye_Wait = MyMath.GetRandomInteger(120, 300);
                        }
                    }
                }
            }

            // Each frame closes a third of the remaining gap. A 9-pixel gap becomes 6, then 4,
            // then about 2.7, easing in.
            Face.Pupil_Left += (Face.Target_Left - Face.Pupil_Left) / 3f;
            Face.Pupil_Right += (Face.Target_Right - Face.Pupil_Right) / 3f;


            Face.Blink_Timer--; // **Eye_Wait is length of time between eye move        **Blink_Timer is controlling a blink at a random time.
            if (Face.Blink_Timer <= 0)
            {
                // Eyes stay open 240 to 300 frames and closed for 5.
                if (Face.Is_Blinking) Face.Blink_Timer = MyMath.GetRandomInteger(240, 300);
                else Face.Blink_Timer = 5;
                Face.Is_Blinking = !Face.Is_Blinking;
            }
        }



        /// <summary>
        /// Uses the censored eyes while the voice volume is exactly 0, otherwise the blink or open
        /// eyes. Pupils are drawn only with open eyes, and the mouth is stretched vertically by
        /// Mouth_Scale clamped to 0.1 to 1.
        /// </summary>
        void Face_Draw()
        {
            if (MediaPlayer.Volume == 0.0f) spriteBatch.Draw(image_eyes_cen[Stage], Face.Position_Eyes, null, Color.White, 0.0f, new Vector2(image_eyes_cen[Stage].Width / 2, image_eyes_cen[Stage].Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            else
            {
                if (Face.Is_Blinking) spriteBatch.Draw(image_eyes_blink[Stage], Face.Position_Eyes, null, Color.White, 0.0f, new Vector2(image_eyes_blink[Stage].Width / 2, image_eyes_blink[Stage].Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                else spriteBatch.Draw(image_eyes[Stage], Face.Position_Eyes, null, Color.White, 0.0f, new Vector2(image_eyes[Stage].Width / 2, image_eyes[Stage].Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            }
            if (!Face.Is_Blinking)
            {
                spriteBatch.Draw(image_pupil, Face.Pupil_Left, null, Color.White, 0.0f, new Vector2(image_pupil.Width / 2, image_pupil.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(image_pupil, Face.Pupil_Right, null, Color.White, 0.0f, new Vector2(image_pupil.Width / 2, image_pupil.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            }

            spriteBatch.Draw(image_mouth_open[Stage], Face.Position_Mouth, null, Color.White, 0.0f, new Vector2(image_mouth_open[Stage].Width / 2, image_mouth_open[Stage].Height / 2), new Vector2(1, MathHelper.Clamp(Face.Mouth_Scale, 0.1f, 1)), SpriteEffects.None, 0.0f);
        }


        /// <summary>
        /// Reports a clip whose PlayPosition has stopped moving. It counts frames with an unchanged
        /// position, and when the count reaches 60 it resets the count, gives the next clip a new
        /// 60-frame wait and returns true.
        /// </summary>
        private bool mediaPlayerStalled()
        {
            if (MediaPlayer.PlayPosition == mediaPosition)
            {
                notMovingFor++;
                if (notMovingFor >= 60)
                {
                    notMovingFor = 0;
                    Voice_Wait = 60;
                    return true;
                }
            }
            else
            {
                // A changed position is remembered, but the count is not cleared here. It totals
                // unchanged frames since the last true result.
                mediaPosition = MediaPlayer.PlayPosition;
            }
            return false;
        }
        #endregion

        #region State SCORES

        /// <summary>
        /// Fills the table's score column from Score1, and fits each name between the layout's left
        /// edge (x = 128) and its right edge at x = 540, at 0.75 or smaller.
        /// </summary>
        void Highscores_Init()
        {
            // Refreshes the drawn text for every row. Load_Set calls it after loading, and
            // FadeScreen calls it on entering Highscores.
            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                Highscore.Display[h] = Highscore.Score[h].Score1.ToString();
                // For example, a name 600 pixels wide gets 412 / 600, about 0.69. Any name up to
                // about 549 pixels wide stays at 0.75.
                Highscore.Scale[h] = Math.Min(0.75f, 412 / Font.MeasureString(Highscore.Score[h].Name).X);
            }
        }

        /// <summary>
        /// Only leaving is possible here, on Back or B, and it waits until no save is pending.
        /// </summary>
        void Highscores_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            if (SaveGameRequested == 0)
                if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                    Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
                {
                    FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                }
        }

        /// <summary>
        /// Draws the NAME column right-aligned at x = 540, SCORE centred at 640 and CHAIN
        /// left-aligned at 740. Rows are 42 pixels apart from y = 255, and the Back hint is hidden
        /// while saving.
        /// </summary>
        void Highscores_Draw()
        {
            spriteBatch.DrawString(Font, "NAME", new Vector2(540, 213), new Color(128, 0, 0), 0.0f, new Vector2(Font.MeasureString("NAME").X, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(Font, "SCORE", new Vector2(640, 213), new Color(128, 0, 0), 0.0f, new Vector2(Font.MeasureString("SCORE").X / 2, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(Font, "CHAIN", new Vector2(740, 213), new Color(128, 0, 0), 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0.0f);


            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                // The origin is the name's full width, so each name ends at x = 540, scaled by its
                // fitted Scale.
                spriteBatch.DrawString(Font, Highscore.Score[h].Name, new Vector2(540, h * 42 + 255), Color.White, 0.0f, new Vector2(Font.MeasureString(Highscore.Score[h].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[h], SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(Font, Highscore.Display[h], new Vector2(640, h * 42 + 255), Color.White, 0.0f, new Vector2(Font.MeasureString(Highscore.Display[h]).X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(Font, Highscore.Score[h].Score2.ToString(), new Vector2(740, h * 42 + 255), Color.White, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            }

            // The Back hint shows only when leaving is allowed.
            if (SaveGameRequested == 0)
            {
                spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0.0f, new Vector2(0, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// Takes a name for Score1 when it beats the table's last entry: it opens the Guide
        /// keyboard, waits for it across frames, inserts and sorts the entry, then requests a save
        /// and fades to Highscores. Otherwise it fades to Title.
        /// </summary>
        void Highscores_Name_Entry()
        {

            // With no keyboard open, New is recomputed. It becomes true only on the first call
            // where Score1 beats the lowest entry, because Entered then blocks a repeat.
            if (Highscore.Keyboard_Result == null)
            {
                Highscore.New = false;

                if (!Highscore.Entered && Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1)
                {
                    Highscore.Entered = true;
                    Highscore.New = true;
                }
            }
            // Once entry has finished, with New false after Entered, the save countdown starts at
            // 30.
            if (!Highscore.New && Highscore.Entered)
            {
                Highscore.Entered = false;
                SaveGameRequested = 30;
            }

            
            if (Highscore.New)
            {
                if (Highscore.Keyboard_Result == null)
                {
                    try
                    {
                        // The keyboard opens with "Player" and the pad index, or the signed-in
                        // gamertag, as default text.
                        if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null) Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", "Player " + Primary_Pad, null, null);
                        else Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag, null, null);
                    }
                    catch { Highscore.Entered = false; }
                }
                else
                {
                    if (Highscore.Keyboard_Result.IsCompleted)
                    {
                        // A cancelled keyboard returns null, and the same default name is used
                        // instead.
                        string EnteredName = Guide.EndShowKeyboardInput(Highscore.Keyboard_Result);
                        if (EnteredName == null)
                        {
                            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null) EnteredName = "Player " + Primary_Pad;
                            else EnteredName = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                        }
                        // Names are cut to 15 characters. For example, a 20-character name loses
                        // its last 5.
                        if (EnteredName.Length > 15) EnteredName = EnteredName.Remove(15, EnteredName.Length - 15);


                        // The new score replaces the lowest entry, then the table is sorted by
                        // Score1, highest first. List.Sort is not stable, so equal scores may
                        // change order.
                        if (Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1)
                        {
                            Highscore.Score[Highscore.Score.Length - 1].Name = EnteredName;
                            Highscore.Score[Highscore.Score.Length - 1].Score1 = Score1;
                            Highscore.Score[Highscore.Score.Length - 1].Score2 = Score2;
                            List<score> Sort = new List<score>();
                            for (int h = 0; h < Highscore.Score.Length; h++) Sort.Add(Highscore.Score[h]);
                            Sort.Sort((score s1, score s2) => s2.Score1.CompareTo(s1.Score1));
                            for (int h = 0; h < Highscore.Score.Length; h++) Highscore.Score[h] = Sort[h];
                        }
                        // Clearing the result lets the next call recompute New, which ends the
                        // entry.
                        Highscore.Keyboard_Result = null;
                    }
                }
            }

            // The fade is frozen until the save countdown ends, so Highscores appears only after
            // saving.
            if (!Highscore.New || SaveGameRequested == 30)
            {
                if (SaveGameRequested == 30) FadeTo(state.Highscores);
                else FadeTo(state.Title);
            }

        }
        #endregion

        #region Universal Functions
        /// <summary>
        /// Only records the destination. A second call before the fade lands replaces TargetState.
        /// </summary>
        void FadeTo(state next_state)
        {
            TargetState = next_state;
            Fade_Target = Fade_Speed;
        }

        /// <summary>
        /// With Fade_Speed 15, it takes 15 draws up to black, switches State and runs the init for
        /// Title, Play, MIROVIA or Highscores, then takes 15 draws back to clear. Nothing moves
        /// while a save is pending.
        /// </summary>
        void FadeScreen()
        {
            if (SaveGameRequested == 0)
            {
                if (Fade < Fade_Target)
                {
                    Fade++;
                    if (Fade >= Fade_Target)
                    {
                        Fade = Fade_Target;
                        State = TargetState;
                        // The init runs after State is set, while the screen is fully black, so
                        // any loading happens unseen.
                        if (State == state.MIROVIA) MIROVIA_Init();
                        if (State == state.Title) Init_Title();
                        if (State == state.Play) Init_Level();
                        if (State == state.Highscores) Highscores_Init();
                        // Clearing the target starts the fade back to clear.
                        Fade_Target = 0;
                    }
                }
                else if (Fade >= Fade_Target)
                {
                    // When both values are 0, this steps to -1 and is clamped straight back to 0.
                    Fade--;
                    if (Fade <= Fade_Target) Fade = Fade_Target;
                }
            }
        }

        /// <summary>
        /// Pauses the stage music cue and the voice, and sets Pause, which Play_Nav and Play_Draw
        /// check.
        /// </summary>
        void Pause_Game()
        {
            if (Music.IsPlaying) Music.Pause();
            MediaPlayer.Pause();
            Pause = true;
        }

        /// <summary>
        /// Resumes the music and the voice, clears both pause flags and stops the pause video.
        /// </summary>
        void UnPause_Game()
        {
            if (Music.IsPaused) Music.Resume();
            MediaPlayer.Resume();
            Pause = false;
            Guide_Paused = false;
            player.Stop();
        }

        /// <summary>
        /// Only records the request. Error_Show opens the box on a later Update when the Guide is
        /// free.
        /// </summary>
        void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon alert)
        {
            Error.Player = player;
            Error.Show = true;
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Alert = alert;
        }

        //Messages
        void Error_Show()
        {
            // Opens the requested box once the Guide is not visible, then waits for it to complete
            // and acts on the title before clearing Show.
            if (Error.Show)
            {
                // If BeginShowMessageBox throws, Requested stays set and the box is tried again on
                // the next frame.
                if (!Guide.IsVisible && Error.Requested)
                {
                    try
                    {
                        Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, Error.Alert, null, null);
                        Error.Requested = false;
                    } catch { }
                }

                // Only a box that has actually opened is checked for completion.
                if (!Error.Requested && Error.Result.IsCompleted)
                {
                    int? Answer = null;

                    // The answer is used only for the quit prompt. Index 1 is "Return To Title
                    // Screen", which stops the voice and the video and fades to Title.
                    if (Error.Title == "WARNING")
                    {
                        Answer = Guide.EndShowMessageBox(Error.Result);
                        if (Answer != null)
                        {
                            if (Answer == 1)
                            {
                                MediaPlayer.Stop();
                                player.Stop();
                                FadeTo(state.Title);
                            }
                        }
                    }
                    else if (Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed")
                    {
                        // These titles clear the storage flags so Check_Profile runs LoadData
                        // again and the selector reappears. "Memory Unit Removed" also hides the
                        // LOADING banner through No_Load.
                        if (Error.Title == "Memory Unit Removed") Error.No_Load = true;
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                    }
                    else Guide.EndShowMessageBox(Error.Result);

                    // Clearing Show lets navigation run again on the next frame.
                    Error.Show = false;
                }
            }
        }

        //High Scores
        void SaveData()
        {
            // Opens the container synchronously by blocking on its wait handle, deletes any old
            // save, copies the table in with Save_Set and writes the XML. Any exception ends the
            // save with no message.
            try
            {
                IAsyncResult result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                result.AsyncWaitHandle.WaitOne();
                using StorageContainer container = Storage_Device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();

                string filename = File_Name + ".sav";
                // The old file is deleted first so CreateFile writes a new file.
                if (container.FileExists(filename)) container.DeleteFile(filename);
                using Stream stream = container.CreateFile(filename);
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                Save_Set();
                serializer.Serialize(stream, savegamedata);
                stream.Close();
                container.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// Called by Check_Profile every idle frame until DataLoaded. The first call shows the
        /// device selector, and later calls poll it. Once it completes, the container is opened and
        /// the save is either created or read.
        /// </summary>
        void LoadData()
        {
            try
            {
                if (!StorageDeviceSelected)
                {
                    // Shows the selector for Primary_Pad. StorageDeviceSelected marks that it has
                    // been shown, not that a device was chosen.
                    Selector_Result = StorageDevice.BeginShowSelector((PlayerIndex)Primary_Pad, null, null);
                    StorageDeviceSelected = true;
                }
                else
                {
                    if (Selector_Result.IsCompleted)
                    {
                        // The device is taken from the selector only once and kept while it stays
                        // connected.
                        if (Storage_Device == null) Storage_Device = StorageDevice.EndShowSelector(Selector_Result);


                        Container_Result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                        Container_Result.AsyncWaitHandle.WaitOne();
                        Storage_Container = Storage_Device.EndOpenContainer(Container_Result);
                        Container_Result.AsyncWaitHandle.Close();

                        string filename = File_Name + ".sav";
                        // With no save yet, an empty file is created, the table reset and a real
                        // save requested in 30 frames.
                        if (!Storage_Container.FileExists(filename))
                        {
                            Stream stream = Storage_Container.CreateFile(filename);
                            Create_Set();
                            SaveGameRequested = 30;
                            stream.Close();
                            Storage_Container.Dispose();
                            DataLoaded = true;
                        }
                        else
                        {
                            using Stream stream = Storage_Container.OpenFile(filename, FileMode.Open);
                            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                            // The loaded object replaces savegamedata, and Load_Set copies its
                            // scores into the table and refreshes the drawn text.
                            savegamedata = (SaveGameData)serializer.Deserialize(stream);
                            Load_Set();
                            stream.Close();
                            Storage_Container.Dispose();
                            DataLoaded = true;
                        }
                    }
                }
            }
            catch
            {
                // On any failure the container is closed, a message is shown and the game returns
                // to Press Start on Title.
                if (Storage_Container != null) Storage_Container.Dispose();
                Error_Call((PlayerIndex)Primary_Pad, "Load Cancelled", "A Storage Device is required to play this game.  If the Storage Device was not removed, your SAVE file may have become corrupted.  Return to the Dashboard and delete " + File_Name + " from your Storage Device", new List<string>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                Press_Start = true;
                FadeTo(state.Title);
            }
        }

        /// <summary>
        /// Default table: every row gets a dotted name and zero scores.
        /// </summary>
        void Create_Set()
        {
            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                Highscore.Score[h].Name = "........";
                Highscore.Score[h].Score1 = 0;
                Highscore.Score[h].Score2 = 0;
            }
        }

        /// <summary>
        /// Copies the loaded scores into the table, then refreshes Display and Scale, which needs
        /// Font to be loaded.
        /// </summary>
        void Load_Set()
        {
            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                Highscore.Score[h].Name = savegamedata.Scores[h].Name;
                Highscore.Score[h].Score1 = savegamedata.Scores[h].Score1;
                Highscore.Score[h].Score2 = savegamedata.Scores[h].Score2;
            }
            Highscores_Init();
        }

        /// <summary>
        /// Copies the table into savegamedata just before it is serialized.
        /// </summary>
        void Save_Set()
        {
            for (int h = 0; h < Highscore.Score.Length; h++)
            {
                savegamedata.Scores[h].Name = Highscore.Score[h].Name;
                savegamedata.Scores[h].Score1 = Highscore.Score[h].Score1;
                savegamedata.Scores[h].Score2 = Highscore.Score[h].Score2;
            }
        }

        /// <summary>
        /// Runs only with save data and after Start. A signed-out or guest profile on Primary_Pad
        /// sends the game back to Press Start. Otherwise it loads data or watches for the storage
        /// device to disconnect.
        /// </summary>
        void Check_Profile()
        {
            if (Uses_Data && !Press_Start && State != state.Load)
            {
                // A guest gets a message. A missing profile opens the sign-in panel for one
                // player.
                if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
                {
                    Press_Start = true;
                    FadeTo(state.Title);
                    if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest) Error_Call((PlayerIndex)Primary_Pad, "Guest Profile", "This game cannot be played using a GUEST profile.", new List<string>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                    else Guide.ShowSignIn(1, false);
                }
                else if (!DataLoaded) LoadData();
                else if (!Storage_Device.IsConnected)
                {
                    // Losing the storage device after loading also returns to Press Start, where
                    // the next Start selects a device again.
                    Press_Start = true;
                    FadeTo(state.Title);
                }
            }
        }

        /// <summary>
        /// Detects the change from trial to full game once. It resets the menu to the top because
        /// the full game hides the last item, which could have been selected.
        /// </summary>
        void Check_Trial_Mode()
        {
            if (!Guide.IsTrialMode && !I_Bought_The_Game)
            {
                Menu_Selection = 0;
                I_Bought_The_Game = true;
            }
        }

        /// <summary>
        /// Opens the Marketplace only for a profile that is signed in to LIVE and allowed to
        /// purchase. Otherwise it shows a message explaining that requirement.
        /// </summary>
        void Buy_Game()
        {
            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
            {
                Menu_Selection = 0;
                MySoundBank.PlayCue("click");
                Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
            }
            else
            {
                Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Alert);
            }
        }

        #endregion



    }
}
