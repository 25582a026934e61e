// The app's resource ids, as Xamarin.Android keeps them in Resources/Resource.designer.cs.
namespace Olevel_necta_exams
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int send_in_up = 2130771968;
            public const int slideInRight = 2130771969;
            public const int slideLeft = 2130771970;
            public const int slideRight = 2130771971;
            public const int slide_down = 2130771972;
            public const int slide_in_left = 2130771973;
            public const int slide_in_right = 2130771974;
        }

        public partial class Drawable
        {
            public const int Biology_utsikf = 2130837504;
            public const int Bookkeeping = 2130837505;
            public const int Chemistry_ioixax = 2130837506;
            public const int Civics_b3jhbn = 2130837507;
            public const int Commence = 2130837508;
            public const int Extra = 2130837509;
            public const int Kiswahili = 2130837510;
            public const int Mathematics_wg3oat = 2130837511;
            public const int bio = 2130837512;
            public const int book = 2130837513;
            public const int chem = 2130837514;
            public const int civics = 2130837515;
            public const int comm = 2130837516;
            public const int english = 2130837517;
            public const int geo = 2130837518;
            public const int geograph = 2130837519;
            public const int hisory_ks1x6y = 2130837520;
            public const int hist = 2130837521;
            public const int kiswa = 2130837522;
            public const int math = 2130837523;
            public const int menuicon = 2130837524;
            public const int phys = 2130837525;
            public const int physics_1_pbjpz0 = 2130837526;
            public const int paper = 2130837678;
        }

        public partial class Mipmap
        {
            public const int Biology = 2130903040;
            public const int Chemistry = 2130903041;
            public const int Commerce = 2130903042;
            public const int English = 2130903043;
            public const int Geography = 2130903044;
            public const int History = 2130903045;
            public const int Kiswahili = 2130903046;
            public const int Mathematics = 2130903047;
            public const int Pdf = 2130903048;
            public const int Physics = 2130903049;
        }

        public partial class Layout
        {
            public const int ReadPapers = 2130968576;
            public const int ReadSoln = 2130968577;
            public const int ReadTips = 2130968578;
            public const int activity_main = 2130968579;
            public const int activity_splash = 2130968580;
            public const int detail_view = 2130968581;
            public const int dialog_rate = 2130968582;
            public const int download = 2130968583;
            public const int exit = 2130968584;
            public const int home = 2130968585;
            public const int homerecycler = 2130968586;
            public const int readme = 2130968587;
            public const int recyclerExams = 2130968588;
            public const int recyclerYear = 2130968589;
            public const int studyingTipsMin = 2130968590;
            public const int update_ = 2130968591;
            public const int viewPaperchild = 2130968592;
        }

        public partial class Menu
        {
            public const int activity_main_drawer = 2131034112;
            public const int mycustommenu = 2131034113;
            public const int read_paper_menu = 2131034114;
        }

        public partial class String
        {
            public const int Interstitial__ = 2131099648;
            public const int Rewards__ = 2131099649;
            public const int admob_app_id = 2131099650;
            public const int appId = 2131099651;
            public const int app_id = 2131099652;
            public const int homrewardId = 2131099653;
            public const int interAds = 2131099654;
            public const int mock_exams_inter = 2131099655;
            public const int mock_exams_rewarded = 2131099656;
            public const int rewarded_ad_unit_id = 2131099657;
        }

        public partial class Style
        {
            public const int Animation_Activity = 2131165184;
            public const int DialogAnimation = 2131165185;
            public const int PauseDialogAnimation = 2131165186;
            public const int RateDialogAnimation = 2131165187;
            public const int screen_top_to_bottom_animation = 2131165188;
        }

        public partial class Color
        {
            public const int blue = 2131230720;
            public const int bottle = 2131230721;
            public const int cyan = 2131230722;
            public const int darkred = 2131230723;
            public const int maroon = 2131230724;
            public const int maroon2 = 2131230725;
            public const int orange = 2131230726;
            public const int purple = 2131230727;
            public const int tomato = 2131230728;
            public const int violet = 2131230729;
            public const int yellows = 2131230730;
        }

        public partial class Id
        {
            public const int Download = 2131296256;
            public const int HomeBottomAds = 2131296257;
            public const int ProfilePhoto = 2131296258;
            public const int action_email = 2131296259;
            public const int action_moreapps = 2131296260;
            public const int action_privacy = 2131296261;
            public const int action_rate = 2131296262;
            public const int action_share = 2131296263;
            public const int adView = 2131296264;
            public const int adsloadinglayout = 2131296265;
            public const int adview = 2131296266;
            public const int appBarLayout = 2131296267;
            public const int cancelt = 2131296268;
            public const int collapsingtbb = 2131296269;
            public const int detailTextView = 2131296270;
            public const int dialog_tool_bar = 2131296271;
            public const int downlayout = 2131296272;
            public const int drawer_layout = 2131296273;
            public const int examRecyclerview = 2131296274;
            public const int fab = 2131296275;
            public const int homeAdview = 2131296276;
            public const int imageView = 2131296277;
            public const int linktextview1 = 2131296278;
            public const int linktextview2 = 2131296279;
            public const int looktoolbar = 2131296280;
            public const int mview = 2131296281;
            public const int nav_view = 2131296282;
            public const int no = 2131296283;
            public const int num2 = 2131296284;
            public const int num3 = 2131296311;
            public const int offer_img = 2131296285;
            public const int paperYears = 2131296286;
            public const int pdfview = 2131296287;
            public const int playername = 2131296288;
            public const int progressBar = 2131296289;
            public const int re3star = 2131296290;
            public const int readPaperWebView = 2131296291;
            public const int recycle = 2131296292;
            public const int recyclerViewhm = 2131296293;
            public const int recyclerview = 2131296294;
            public const int studyingtips_banner = 2131296295;
            public const int tabLayout = 2131296296;
            public const int textView2s3 = 2131296297;
            public const int textView3 = 2131296298;
            public const int tipFloatingButton = 2131296299;
            public const int tips = 2131296300;
            public const int toolbar = 2131296301;
            public const int toolbar1 = 2131296302;
            public const int toolbarLayout = 2131296303;
            public const int toolbar_layout = 2131296304;
            public const int updateToolbar = 2131296305;
            public const int view = 2131296306;
            public const int viewpager = 2131296307;
            public const int yearIcon = 2131296308;
            public const int yearname = 2131296309;
            public const int yes = 2131296310;
        }
    }
}
