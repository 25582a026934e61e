/*
 * Shows the exam subjects as a scrolling list with icons and a banner ad. Tapping a row builds
 * that subject's tips text and opens ReadTipsActivity with the text and a title. A row's position
 * is the shared key: it indexes the subjects array for the title and picks the matching case in
 * tipsInfo for the text. OnCreate must finish setting up the toolbar, list and adapter before any
 * tap can arrive, and the Up arrow simply closes the screen.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Support.Design.Widget;
using System.Collections.Generic;
using System;
using Android.Views;
using Android.Content;
using Android.Graphics;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Media;
using Android.Content.PM;
using Android.Preferences;

namespace Olevel_necta_exams
{
    /// <summary>
    /// The screen is locked to portrait, so it is never recreated by a rotation.
    /// </summary>
    [Activity(Label = "StudyingTipsActivity",ScreenOrientation =ScreenOrientation.Portrait)]
    public class StudyingTipsActivity: AppCompatActivity
    {
        private RecyclerView recycler;
        private LinearLayoutManager recyclerLayout;
        private HomeRecyclerAdapter adapter;
        private string tipDetails;
        /// <summary>
        /// The order here is the index that tipsInfo switches on and that the click handler uses
        /// for the title. Position 0 is physics, 3 mathematics, 9 commerce, 10 book keeping and 11
        /// extra. Inserting or reordering a subject shifts every later case, so both places must
        /// change together.
        /// </summary>
        string[] subjects = { "PHYSICS","CHEMISTRY","BIOLOGY","MATHEMATICS","ENGLISH", "GEOGRAPHY","KISWAHILI","HISTORY","CIVICS","COMMERCE","BOOK_KEEPING","EXTRA"};
        /// <summary>
        /// Icons pair with subjects by position: the first twelve match the twelve subjects in
        /// order. The seven entries after index 11 all reuse the Extra drawable.
        /// </summary>
        private int[] icons = {
                        Resource.Drawable.physics_1_pbjpz0,
                        Resource.Drawable.Chemistry_ioixax,
                        Resource.Drawable.Biology_utsikf,
                        Resource.Drawable.Mathematics_wg3oat,
                         Resource.Drawable.english,
                            Resource.Drawable.geograph,
                            Resource.Drawable.Kiswahili,
                            Resource.Drawable.hisory_ks1x6y,
                        Resource.Drawable.Civics_b3jhbn,
                                     Resource.Drawable.Commence,
                                    Resource.Drawable.Bookkeeping,
                                    Resource.Drawable.Extra,
                                    Resource.Drawable.Extra,
                                     Resource.Drawable.Extra,
                                    Resource.Drawable.Extra,
                                     Resource.Drawable.Extra,
                                    Resource.Drawable.Extra,
                                    Resource.Drawable.Extra,
                                    Resource.Drawable.Extra
                    };

        private global::Android.Gms.Ads.InterstitialAd interAds;
        private IRewardedVideoAd MainAwardVideo;
        private global::Android.Content.ISharedPreferences offer;
        private string offerEndTime;
        private TimeSpan span;
        private global::Android.Content.ISharedPreferencesEditor editoffer;
        private Android.Support.V7.Widget.Toolbar toolbar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The ads SDK is initialized with the app id string before the layout is set and
            // before the banner request at the end of OnCreate.
            MobileAds.Initialize(this, GetString(Resource.String.appId));

            // The layout must contain the toolbar1, toolbar_layout, recycle and
            // studyingtips_banner ids. Each lookup below casts or dereferences its result at once,
            // so a missing id throws here in OnCreate.
            SetContentView(Resource.Layout.studyingTipsMin);

            // Lets this window paint the status bar area itself, which the collapsing toolbar
            // layout relies on to draw behind it.
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);


            toolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar1);
            // This must come before the SupportActionBar calls below. Until a toolbar is installed
            // as the action bar, SupportActionBar is null.
            SetSupportActionBar(toolbar);

            CollapsingToolbarLayout toolbar_layout = (CollapsingToolbarLayout)FindViewById(Resource.Id.toolbar_layout);
            // The title is set on the collapsing layout rather than on the toolbar, because a
            // CollapsingToolbarLayout draws its own title and scales it as it collapses.
            toolbar_layout.SetTitle("Exams Studying Tips");

            // Shows the Up arrow. A tap on it reaches OnOptionsItemSelected with the id
            // Android.Resource.Id.Home.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

            recycler = FindViewById<RecyclerView>(Resource.Id.recycle);

            // The adapter receives the same subjects array that the click handler indexes, so a
            // row's position means the same subject in both places.
            adapter = new HomeRecyclerAdapter(subjects, icons);
            recycler.SetAdapter(adapter);

            // A LinearLayoutManager created with only a context lays rows out vertically. The
            // divider decoration below uses the same vertical direction.
            recyclerLayout = new LinearLayoutManager(this);
            recycler.SetLayoutManager(recyclerLayout);
            // The cast works because the vertical orientation value of LinearLayout equals the
            // vertical constant that DividerItemDecoration expects.
            recycler.AddItemDecoration(new DividerItemDecoration(this, (int)Orientation.Vertical));

            // The handler is attached once per OnCreate. Each click hands its row position to
            // Adapter_ItemClick through e.Position.
            adapter.ItemClick += Adapter_ItemClick;

            AdView mAdView = (AdView)FindViewById(Resource.Id.studyingtips_banner);
            // The banner gets a plain request with no extra targeting. The AdView comes from the
            // layout, so it lives and dies with this activity.
            AdRequest adRequest = new AdRequest.Builder().Build();
            mAdView.LoadAd(adRequest);
        }

        private void loadInterAds()
        {
            interAds = new InterstitialAd(this);
            interAds.AdUnitId = GetString(Resource.String.interAds);
            AdRequest request = new AdRequest.Builder().Build();
            interAds.LoadAd(request);

            //loads video ==
            MainAwardVideo = MobileAds.GetRewardedVideoAdInstance(this);
            MainAwardVideo.LoadAd(GetString(Resource.String.homrewardId), new AdRequest.Builder().Build());
        }

        /// <summary>
        /// The clicked position must be a valid subjects index, 0 to 11. For example, the fourth
        /// row gives position 3: tipsInfo returns the mathematics text, and the title becomes
        /// "MATHEMATICS TIPS".
        /// </summary>
        private void Adapter_ItemClick(object sender, HomeRecyclerAdapterClickEventArgs e)
        {

            // Each tap creates a new intent, so the extras never carry values over from an earlier
            // tap.
            Intent tips = new Intent(this, typeof(ReadTipsActivity));
            // ReadTipsActivity gets the text under the key "tips" and the title under "tipstitle".
            // Renaming a key here means the reading side has to use the new name too.
            tips.PutExtra("tips", tipsInfo(e.Position));
            // The subject string is used as it stands plus " TIPS". Position 10 therefore gives
            // "BOOK_KEEPING TIPS", with the underscore kept.
            tips.PutExtra("tipstitle", subjects[e.Position] + " TIPS");
            StartActivity(tips);

        }

        /// <summary>
        /// Only the Up arrow is handled here. Every item, including Home, still goes to the base
        /// class, and its result is what this method returns.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // Finish returns to whichever activity started this one, rather than navigating to a
            // declared parent.
            if (id == Android.Resource.Id.Home)
                this.Finish();

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// This returns the tips text for a subject index. It is stored in the tipDetails field, so
        /// an index with no case returns whatever was set on the previous call, or null on the
        /// first call.
        /// </summary>
        private string tipsInfo(int subjectPosition)
        {
            // Each case number equals an index in the subjects array, so case 0 is physics and
            // case 11 is extra. Cases 0 to 11 together cover every index of that array, so any
            // valid position replaces the field before it is returned.
            switch (subjectPosition)
            {
                // Physics: five numbered tips. Each heading is wrapped in blank lines so it stands
                // apart from its paragraph in the reading view.
                case 0:
                    tipDetails = "\n\n1: Master the Basics:\n\n" +
                " Physics is based on a number of central theories from which everything else develops. It is therefore very likely that the problems you will have to solve in the exam will be based on these core concepts or a variation of these." +
                " Consequently, instead of trying to memorize complex problems, it is advisable to assimilate the basic concepts and theories which will help you understand the underlying principles and the connection between different subjects.\n" +
                    "\n2. Strengthen Your Maths Skills:\n\n" +
                    "As already mentioned, if you are studying Physics then you will see that it incorporates many mathematical elements. This means that you would easily master this subject if you were adept at tackling multiple formulas and problems. Review or study Mathematics alongside your Physics and this will help you to improve your management of the formulas and concepts\n" +
                 "\n3. Simplify:\n\n" +
                 "Try to simplify the situation as much as possible.The Physics problem you are reading may seem difficult to solve at first but take another look and begin to analyze it and you will realize that is easier than you first thought. It is important to remain calm and try to bring the problem to a situation which you are familiar with by simplifying it in your mind\n" +
                    "\n4. Use Drawings:\n\n" +
                    "A great way to implement the point above is through drawings or graphics.We have already discussed the benefits of Mind Maps but drawings can also be essential when in order to understand and study physics. Whenever you can, we recommend that you perform a drawing to illustrate a concept just like Sheldon below:\n\n" +
                 "5. Use Flashcards to Study:\n\n" +
                 "Take note of new words, units of measure, general principles and other concepts that arise.This will help you follow the thread of theory and strengthen the new information which will have positive consequences when faced with problem solving\n\n " +
                    "";
                    break;
                // Chemistry: five numbered tips in the same heading and paragraph layout as
                // physics.
                case 1:
                    tipDetails = "\n\n1: Read The Material Before Going To Class\n\n" +
               "The method known as ‘Flipped Classroom’ or ‘Class Reversed’ is a growing trend in all subjects, including science.However, its effect in learning Chemistry can be seen twofold. The technique encourages students to study the lesson before going to class. This concept familiarises the student with the subject content making the class much easier to follow.Students can then consolidate that knowledge and use class time to raise important questions.\n" +
               "\n2: Understanding Rather Than Memorising\n\n" +
               " William James said: “The essence of genius is to know what to overlook.” We cannot agree more!You have to be selective with what you memorise. When we study, efforts should focus on understanding concepts rather than memorising every last detail. Once we have gathered the important facts, we can implement this selective memory method.But remember, under no circumstances should memorisation replace understanding.\n" +
               "\n3: Use Flashcards\n\n" +
               "The course is full of Chemical symbols, Chemical formulas and very scientific language. Interpreting all of these concepts correctly is key to your success in Chemistry.Although this may seem like an obvious point, large numbers of students fail Chemistry each year because they underestimate the importance of understanding this complex subject.With this in mind, study sheets or flashcards are ideal for organising and storing chemical symbols and formulas on.Once you have created a good set of flashcards containing the periodic table of the elements and formulas, memorisation will become much easier.\n" +
               "\n4: Take Notes\n\n" +
               "It is not enough to simply pay attention in class. In Chemistry, it is necessary to write down everything and understand what you taking notes on.Formulas and equations are far easier to understand once written down and presented in the right way.When notes are compiled and stored in an organised fashion, it is easier to determine what you do and don’t understand.\n" +
               "\n5: Practice Daily\n\n" +
               "Continuing with the previous point, one of the key areas in the study of Chemistry is practice.Solving equations and practical problems should be a feature part of your study routine.Test your knowledge with sample Chemistry tests on a regular basis.This will prepare you for your exam and assesses your level of understanding of Chemistry to date.Moreover, as we mentioned in the subject of Biology, it is important to go to the lab as often as possible.There is no substitute for hands on experience.It strengthens our knowledge of Chemistry in a practical environment.\n\n";
                    break;
                // Biology: unlike the other cases, the text starts with a heading line rather than
                // with two blank lines, followed by five numbered tips.
                case 2:
                    tipDetails = "How to study Biology for Examination" +
        "\n\n1: Take lots of notes or have access to someone who does\n\n" +
         " We’ll let you in on a little secret. MOST Teachers cover the things they think are important in their notes. So, the more you can get from their notes down on paper, the better off you will be.\n" +
        "\n2: If you learned a concept today study it TODAY\n\n" +
         " Made this a habit. When you left class, went to a friend’s room in the dorm before even going home and spent about a half hour going cover the concepts you learned in class that day.\n" +
        "\n3:Review what you learned today\n\n" +
         ", Tomorrow In addition to going over what we learned in class that day, you reviewed the concepts learned in the previous class. Since the information usually builds on each other, you will get some of that repetition naturally.However, it’s always good to intentionally go over older information\n" +
        "\n4: Have a study partner\n\n" +
         " This was already covered in Tip #2, but it’s important enough to have as a totally separate tip\n" +
        "\n5: Teach someone \n\n" +
        "Try to teach each other the information that you are trying to learn.This is the one of the best strategies for learning\n\n";
                    break;
                // Mathematics: seven numbered tips, the longest text in the switch. Tip 3's
                // heading is followed by a space, not by blank lines.
                case 3:
                    tipDetails = "\n\n1: Practice, Practice & More Practice\n\n" +
            " It is impossible to study maths properly by just reading and listening.To study maths you have to roll up your sleeves and actually solve some problems.The more you practice answering maths problems, the better. Each problem has its own characteristics and it’s important to have solved it in numerous ways before tackling the exam. There is no escaping this reality, to do well in a Maths exam you need to have solved a LOT of mathematical problems beforehand\n" +
                "\n2: Review Errors\n\n" +
        "When you’re practising with these problems, it’s important to work through the process for each solution. If you have made any mistakes, you should review them and understand where your problem - solving skills let you down.Understanding how you approached the problem and where you went wrong is a great way of becoming stronger and avoiding the same mistakes in the future\n" +
                "\n3: Master the Key Concepts " +
        "Do not try to memorise the processes. This is counter - productive.It is much better and rewarding in the long-run to focus on understanding the process and logic that is involved." +
        "This will help you understand how you should approach such problems in the future.\nRemember that Maths is a sequential subject so it’s important to have a firm understanding of the key concepts that underpin a mathematical topic before moving on to work on other, more complex solutions which are based on understanding the basics.\n" +
                "\n4: Understand your Doubts\n\n" +
         " Sometimes you can get stuck trying to solve part of a maths problem and find it difficult to move on to the next stage." +
         "  It’s common for many students to skip this question and continue on to the next. You should avoid doing this and instead spend time trying to understand the process of solving the problem." +
         "Once you have grasped an understanding of the initial problem, you can use this as a stepping stone to progress to the remainder of the question.\n" +
        "Remember: Maths requires time and patience to master.\n" +
        "It is a good idea to study with a friend who you can consult with and bounce ideas off when trying to solve complex problems\n" +
                "\n5: Create a Distraction Free Study Environment\n\n" +
        "Mathematics is a subject that requires more concentration than any other. " +
        "A proper study environment and a distraction free area could be the determining factor when solving complex equations or problems in geometry, algebra or trigonometry!" +
        "\nStudying with music can help create a relaxing atmosphere and stimulate the flow of information. " +
        "Having suitable background music can foster an environment of maximum concentration." +
        "Of course, you should steer clear of Diamond Platinum , Alikiba,Lilwyne, instrumental music is the best thing in these times\n" +
                "\n6: Create a Mathematical Dictionary\n\n" +
        "Mathematics has specific terminology with a lot of vocabulary." +
        "We suggest you create Notes or Flashcards with all the concepts, terminology and definitions you need to know." +
        "You should include their meanings, some key points and even some sample answers so you can consult them at any time and recap\n" +
                "\n7: Apply Maths to Real World Problems \n\n" +
        "As much as possible, try to apply real - world problems when approaching maths. " +
        "Maths can be very abstract sometimes so looking for a practical application can help change your perspective and assimilate ideas differently." +
        "\n Probability, for example, can be used in everyday life to predict the outcome of something happening and determine whether you want to take a risk " +
        "such as if you should buy a lottery ticket or gamble.\n" +
        "Oh and don’t forget that it’s also important to have confidence in yourself and face the exam knowing that you have prepared properly!\n\n";
                    break;
                // Cases 4 to 8, and 11, share the same short placeholder text.
                case 4:
                    tipDetails = "\n\nsame as other subjects";
                    break;
                case 5:
                    tipDetails = "\n\nsame as other subjects";
                    break;
                case 6:
                    tipDetails = "\n\nsame as other subjects";
                    break;
                case 7:
                    tipDetails = "\n\nsame as other subjects";
                    break;
                case 8:
                    tipDetails = "\n\nsame as other subjects";
                    break;
                // Index 9 is COMMERCE in the subjects array. Its three tips use a tab after the
                // number for the first two headings.
                case 9:
                    tipDetails = "\n\n1:\tPrepare a Schedule\n\n" +
                "Prepare your schedule right from the morning to the time to get on your bed winding up for the day. Your day should start from some early morning relaxation exercises, " +
    "followed by a heavy breakfast(remember a good breakfast is the key to a goof day), freshening up and picking up the subject and start with it, never miss your meals, take adequate rest and never" +
    " waste too much time in breaks.\n" +
    "It is advisable to note down the subjects you want to pick for the day. Ad keep ticking or crossing out as and when you complete your task for the day.\n" +
                "\n2:\tDo not learn like a parrot\n\n" +
    "Do not learn subjects and concepts, the key to learning is not remembering but understanding each concept.A concept which is well understood stays with you always and you can write it well if once cleared from all doubts." +
    " Never leave a concept half done always seek help from your classmates or he professor in charge for better and clear understanding.\n" +
                "\n3: Solve Sample Papers\n\n" +
    " After you study the concepts and are done with enough portion covered in all the subjects, keep solving sample papers at the end of every month or three weeks to know and evaluate how much you have understood." +
    " And keep practicing. Practice makes a man learn thus, leading to perfection. Sample question papers are easily available online or in your school library grab one and solve them.";
                    break;
                // Index 10 is BOOK_KEEPING: three tips about organisation, study timing and
                // practice questions.
                case 10:
                    tipDetails = "\n\n1: Stay organised. \n\n" +
                "You need to have excellent organisation if you want to become a bookkeeper.Bookkeepers are known to be methodical and structured, since much of their role involves working with documents and figures.\n" +
            "Practice keeping course materials and documents together, so that they are readily accessible throughout your studies. Keep all study materials and classroom examples collected so that you can refer to them for before the exam\n" +
                "\n2: Study when you learn best.\n\n" +
            "Are you a morning person or a night owl? Everyone learns bookkeeping training course material different and knows when they are most productive." +
            "Concentrate your study times during your most creative hours to get the most of your bookkeeping training.If you think clearly in the morning, set aside a few hours to practice exam questions or do your reading.\n" +
                "\n3: Practice for the exam with a self-assessment and test questions.\n\n" +
            "You instructor should provide you with practice questions to build your confidence before the bookkeeping course examination." +
            "In your study time, take yourself through these questions and relate them to theory learned in the classroom. Make notes next to questions you are having difficulty with and ensure you are comfortable with all questions before sitting the exam.\n\n ";
                    break;
                // Index 11 is EXTRA, the last subject in the list, and it uses the same short text
                // as cases 4 to 8.
                case 11:
                    tipDetails = "\n\nsame as other subjects";
                    break;


            }


            // The field is returned rather than a local, so the value also stays in tipDetails
            // after the call.
            return tipDetails;

        }
    }
}
