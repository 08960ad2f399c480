/*
 * Writes a catalogue of chart settings and enum values through a shared writer, either as help
 * text or as tab-separated rows. The constructor stores the helper, the writer and the help flag
 * in static fields that every method reads. A help value of 1 selects the help form; WriteSetting
 * and w_enum_v treat any other value as the tab form. Generate goes through the setting groups in
 * a fixed order and sets no_s and class_s before each group, because the tab form takes its first
 * two columns from those fields. It then writes one row per value of each enum type. WriteLine
 * records a failed write in rc_b, and Generate returns rc_b.
 */
using System;
using System.IO.Compression;
using System.Data.OleDb;
using System.Web;
using System.Web.Configuration;
using System.Xml.XPath;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

////////////////////////////////////////////////////
// グラフコントロール/定数のソースコード生成
// システム　　　：ICHART_W4
// サブシステム　：変換ツール
////////////////////////////////////////////////////
////////// 共通オブジェクト
public class ii_chart_l {
    // コンストラクタ
    public   ii_chart_l(ii_z_l z_ni,ii_write_l write_ni,int help_i) {
        // The arguments go into static fields. Constructing a second instance therefore replaces
        // the helper, the writer and the mode for every existing instance, and for the static
        // methods WriteEntry, WriteLine and upper_name_s as well.
        z_p = z_ni;
        write_n = write_ni;
        // Only the value 1 selects help output. WriteSetting and w_enum_v treat every other value
        // as tab output, but w_setting_v writes only when help is exactly 0. A value such as 2
        // therefore yields tab rows while silently dropping w_setting_v lines.
        help = help_i;
    }
    // 設定一覧と列挙体一覧の出力
    public bool Generate() {
        /////////////////////////////////////////////
        // 設定
        class_s = "$";
        // The level-1 rows list the top-level groups. In help mode a "$" first argument prints "〇"
        // plus the second argument, for example "〇C", and ignores the third and fourth arguments.
        // In tab mode the row is "1\t$\tC\tC\t.\t" followed by the description, taken from no_s,
        // class_s and the remaining arguments. The third argument equals the class_s under which
        // that group's rows are written further down.
        no_s = "1";
        WriteSetting("$","C","C",".","全体(Chartクラス)に対する設定をします。");
        WriteSetting("$","A","A",".","エリア(ChartAtreクラス）に対する設定をします。");
        WriteSetting("$","L","L",".","凡例(Legendクラス）に対する設定をします。");
        WriteSetting("$","T","T",".","タイトル(Titleクラス）に対する設定をします。");
        WriteSetting("$","X","X",".","X軸(Axisクラス）に対する設定をします。");
        // X2, Y and Y2 name X as their group because the axis section is written only once, under
        // class_s X. Its first argument (X,X2,Y,Y2) reaches only the help text, so in tab mode the
        // four axes share the same rows.
        WriteSetting("$","X2","X",".","X2軸(Axisクラス）に対する設定をします。");
        WriteSetting("$","Y","X",".","Y軸(Axisクラス）に対する設定をします。");
        WriteSetting("$","Y2","X",".","Y2軸(Axisクラス）に対する設定をします。");
        // This top-level row has empty second and third arguments, matching the empty class_s of
        // the series group further down. In help mode it prints "〇" alone before the separator,
        // and in tab mode its third and fourth columns are empty.
        WriteSetting("$","","",".","グラフ(Sereiseクラス）に対する設定をします。(ChartTypeが開始となります)");
        //
        // Chart設定
        no_s = "2";
        // Each group sets no_s and class_s before its rows. In tab mode WriteSetting ignores its
        // first argument and copies these two fields into the first two columns. A row placed
        // before the assignments would carry the previous group's level and name, so a new group
        // must start with both assignments.
        class_s = "C";
        // The heading appears only in help mode and has no tab counterpart. In tab output the
        // group boundary is visible only as a change in the class_s column.
        w_help_v("〇C.名前---全体(Chartクラス)に対する設定をします。");
        // With help 1 this call writes "<br> C.ACCESSIBLE_DEFAULT_ACTION_DESCRIPTION=STRING -----
        // " followed by the description. With any other help value it writes
        // "2\tC\tACCESSIBLE_DEFAULT_ACTION_DESCRIPTION\tSTRING\t\t" followed by the description.
        // The empty fourth argument marks a plain value, so help mode joins name and type with
        // "=".
        WriteSetting("C","ACCESSIBLE_DEFAULT_ACTION_DESCRIPTION","STRING","","アクセシビリティクライアントアプリケーションで使用されるコントロールの既定のアクションの説明を設定します。(Controlから継承されます。)");
        WriteSetting("C","ACCESSIBLE_DESCRIPTION","STRING","","ユーザー補助クライアントアプリケーションによって使用される、コントロールの説明を設定します。(Controlから継承されます。)");
        WriteSetting("C","ACCESSIBLE_NAME","STRING","","ユーザー補助クライアントアプリケーションによって使用されるコントロールの名前を設定します。(Controlから継承されます。)");
        // A "#" fourth argument marks an enum-typed value. Help mode appends "の種類" after the type,
        // giving "C.ACCESSIBLE_ROLE=ACCESSIBLE_ROLEの種類". The type is spelled in the underscore
        // form that w_enum_v gives the matching enum loop at the end, here AccessibleRole becoming
        // ACCESSIBLE_ROLE, so the two lists can be matched by that string.
        WriteSetting("C","ACCESSIBLE_ROLE","ACCESSIBLE_ROLE","#","コントロールのアクセスできる役割を設定します。(Controlから継承されます。)");
        WriteSetting("C","ALLOW_DROP","BOOL","","ユーザーがコントロールにドラッグしたデータを、そのコントロールが受け入れることができるかどうかを示す値を設定します。(Controlから継承されます。)");
        WriteSetting("C","ANTI_ALIASING","ANTI_ALIASING_STYLES","#","テキストおよびグラフィックスを描画するときにアンチエイリアシングを使用するかどうかを決定する値を設定します。");
        WriteSetting("C","AUTO_SCROLL_OFFSET","POINT","","ScrollControlIntoViewでのこのコントロールのスクロール先を設定します。(Controlから継承されます。)");
        WriteSetting("C","BACK_COLOR","COLOR","","Chartオブジェクトの背景色を設定します。(Control.BackColorをオーバーライドします。)");
        WriteSetting("C","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","Chartコントロールの背景グラデーションの向きを設定します。グラデーションが使用されているかどうかも判断します。");
        WriteSetting("C","BACKGROUND_IMAGE_LAYOUT","IMAGE_LAYOUT","#","ImageLayout列挙体で定義される背景イメージのレイアウトを設定します。(Controlから継承されます。)");
        WriteSetting("C","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","Chartコントロールのハッチングスタイルを設定します。");
        WriteSetting("C","BACK_IMAGE","STRING","","Chartコントロールの背景イメージを設定します。");
        WriteSetting("C","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","Unscaled描画モードに使用される背景イメージの配置を設定します。");
        WriteSetting("C","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","透明色として表示されるChartコントロールの色を設定します。");
        WriteSetting("C","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","Chart\":コントロールの背景イメージの描画モードを設定します。");
        WriteSetting("C","BACK_SECONDARY_COLOR","COLOR","","グラフの背景の2番目の色を設定します。");
        WriteSetting("C","BORDER_COLOR","COLOR","","インフラストラクチャ。グラフの境界線の色を設定します。");
        WriteSetting("C","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","境界線のスタイルを設定します。");
        WriteSetting("C","BORDERLINE_COLOR","COLOR","","境界線の色を設定します。");
        WriteSetting("C","BORDERLINE_DASH_STYLE","CHART_DASH_STYLE","#","境界線のスタイルを設定します。");
        WriteSetting("C","BORDERLINE_WIDTH","INT","","境界線の幅を設定します。");
        // A "." fourth argument marks a nested object rather than a value. Help mode joins the
        // type with "." instead of "=", giving "C.BORDER_SKIN.BORDER_SKIN". The type equals the
        // class_s of the level-3 group that lists the object's members, here the border skin group
        // that follows this section.
        WriteSetting("C","BORDER_SKIN","BORDER_SKIN",".","Chartコントロールに境界線スキン機能を提供するBorderSkinオブジェクトを設定します。");
        WriteSetting("C","BORDER_WIDTH","INT","","インフラストラクチャ。グラフの境界線の幅を設定します。");
        WriteSetting("C","CAPTURE","BOOL","","コントロールがマウスをキャプチャしたかどうかを示す値を設定します。(Controlから継承されます。)");
        WriteSetting("C","DOCK","DOCK_STYLE","#","コントロールの境界のうち、親コントロールにドッキングする境界を設定します。また、コントロールのサイズが親コントロール内でどのように変化するかを決定します。(Controlから継承されます。)");
        WriteSetting("C","FONT","FONT","","インフラストラクチャ。コントロールのフォントプロパティを取得します。");
        WriteSetting("C","FORE_COLOR","COLOR","","Chartコントロールのテキストの色を設定します。(Control.ForeColorをオーバーライドします。)");
        WriteSetting("C","HEIGHT","INT","","コントロールの高さを設定します。(Controlから継承されます。)");
        WriteSetting("C","IS_SOFT_SHADOWS","BOOL","","影の描画時に滑らかなグラデーションを適用するかどうかを示すフラグを設定します。");
        WriteSetting("C","LEFT","INT","","コントロールの左端とコンテナーのクライアント領域の左端の間の距離をピクセルで設定します。(Controlから継承されます。)");
        WriteSetting("C","LOCATION","POINT","","コンテナーの左上隅に対する相対座標として、コントロールの左上隅の座標を設定します。(Controlから継承されます。)");
        WriteSetting("C","NAME","STRING","","コントロールの名前を設定します。(Controlから継承されます。)");
        WriteSetting("C","PALETTE","CHART_COLOR_PALETTE","#","Chartコントロールのパレットを設定します。");
        WriteSetting("C","RENDERING_DPI_X","DOUBLE","","インフラストラクチャ。Chartレンダラーの水平方向の解像度を設定します。");
        WriteSetting("C","RENDERING_DPI_Y","DOUBLE","","Chartレンダラーの垂直方向の解像度を設定します。");
        WriteSetting("C","RIGHT_TO_LEFT","RIGHT_TO_LEFT","#","コントロールの要素が、右から左へ表示されるフォントを使用するロケールをサポートするように配置されているかどうかを示す値を設定します。(Controlから継承されます。)");
        WriteSetting("C","SIZE","SIZE","","Chartコントロールのサイズを設定します。");
        WriteSetting("C","SUPPRESS_EXCEPTIONS","BOOL","","致命的でない例外を抑制するかどうかを指定するフラグを設定します。");
        WriteSetting("C","TEXT","STRING","","このコントロールに関連付けられているテキストを設定します。(Controlから継承されます。)");
        WriteSetting("C","TEXT_ANTI_ALIASING_QUALITY","TEXT_ANTI_ALIASING_QUALITY","#","アンチエイリアシングをテキストに適用するときに使用するTextAntiAliasingQualityの種類を設定します。");
        WriteSetting("C","TOP","INT","","コントロールの上端とコンテナーのクライアント領域の上端の間の距離をピクセル単位で設定します。(Controlから継承されます。)");
        WriteSetting("C","WIDTH","INT","","コントロールの幅を設定します。(Controlから継承されます。)");
        // 境界線スキンフレーム設定
        ////////////////////////////////////////////////////////////
        no_s = "3";
        // Nested groups use level 3. In tab mode every row here carries class_s BORDER_SKIN. The
        // first argument C.BORDER_SKIN appears only in help text, as the prefix of each name, for
        // example "C.BORDER_SKIN.BACK_COLOR=COLOR".
        class_s = "BORDER_SKIN";
        WriteSetting("C.BORDER_SKIN","BACK_COLOR","COLOR","","スキンフレームの背景色を設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","スキンフレームの背景のグラデーションスタイルを設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","スキンフレームの背景のハッチスタイルを設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_IMAGE","STRING","","スキンフレームの背景イメージを設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","スキンフレームの背景イメージの配置を設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","境界線スキンフレームの背景イメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","境界線スキンフレームの背景イメージの描画モードを設定します。");
        WriteSetting("C.BORDER_SKIN","BACK_SECONDARY_COLOR","COLOR","","境界線スキンフレームの第2背景色を設定します。");
        WriteSetting("C.BORDER_SKIN","BORDER_COLOR","COLOR","","スキンフレームの境界線の色を設定します。");
        WriteSetting("C.BORDER_SKIN","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","境界線スキンフレームの境界線のスタイルを設定します。");
        WriteSetting("C.BORDER_SKIN","BORDER_WIDTH","INT","","境界線スキンフレームの境界線の幅を設定します。");
        WriteSetting("C.BORDER_SKIN","PAGE_COLOR","COLOR","","境界線スキンのページの色を設定します。");
        WriteSetting("C.BORDER_SKIN","SKIN_STYLE","BORDER_SKIN_STYLE","#","境界線スキンのスタイルを設定します。");
        //////////////////////////////////////////////////////
        // 領域設定
        no_s = "2";
        // no_s goes back to 2 because the area group is a top-level group again after the level-3
        // border skin rows. Without this line the area rows would be labelled level 3.
        class_s = "A";
        w_help_v("〇A.名前---エリア(ChartAtreクラス）に対する設定をします。");
        WriteSetting("A","ALIGNMENT_ORIENTATION","AREA_ALIGNMENT_ORIENTATIONS","#","グラフエリアの配置方向を設定します。");
        WriteSetting("A","ALIGNMENT_STYLE","AREA_ALIGNMENT_STYLES","#","ChartAreaの配置スタイルを設定します。");
        WriteSetting("A","ALIGN_WITH_CHART_AREA","STRING","","このグラフエリアを整列させる対象のChartAreaオブジェクトの名前を設定します。");
        // AREA_3D_STYLE matches the class_s of the 3D style group below. Its spelling with "_3D"
        // is also the form upper_name_s produces for names containing "3D", through the special
        // case that keeps the digit and the letter together.
        WriteSetting("A","AREA_3D_STYLE","AREA_3D_STYLE",".","グラフエリア内のすべての系列の3次元(3D)を実装するために使用するChartArea3DStyleオブジェクトを設定します。");
        WriteSetting("A","BACK_COLOR","COLOR","","ChartAreaオブジェクトの背景色を設定します。");
        WriteSetting("A","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","グラフエリアの背景のグラデーションの方向を設定します。また、グラデーションが使用されているかどうかを確認します。");
        WriteSetting("A","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","ChartAreaオブジェクトのハッチングスタイルを設定します。");
        WriteSetting("A","BACK_IMAGE","STRING","","ChartAreaオブジェクトの背景イメージを設定します。");
        WriteSetting("A","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","ChartArea背景イメージの配置を設定します。");
        WriteSetting("A","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","透明色として描画されるChartAreaオブジェクトの背景イメージの色を設定します。");
        WriteSetting("A","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","ChartAreaオブジェクトの背景イメージの描画モードを設定します。");
        WriteSetting("A","BACK_SECONDARY_COLOR","COLOR","","ChartAreaオブジェクトの背景の2番目の色を設定します。");
        WriteSetting("A","BORDER_COLOR","COLOR","","ChartAreaオブジェクトの境界線の色を設定します。");
        WriteSetting("A","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","ChartAreaオブジェクトの境界線スタイルを設定します。");
        WriteSetting("A","BORDER_WIDTH","INT","","ChartAreaオブジェクトの境界線の幅を設定します。");
        WriteSetting("A","CURSOR_X","CURSOR_X",".","カーソルとX軸に沿った選択範囲に使用されるCursorオブジェクトを設定します。");
        // CURSOR_Y also names CURSOR_X as its type because the cursor group is written once, under
        // class_s CURSOR_X, for both cursor objects. The help prefix A.(CURSOR_X,CURSOR_Y) of that
        // group shows both names.
        WriteSetting("A","CURSOR_Y","CURSOR_X",".","カーソルとY軸に沿った選択範囲に使用されるCursorオブジェクトを設定します。");
        // INNER_PLOT_POSITION uses the POSITION type so that it shares the single position group,
        // whose help prefix covers (A,L,T).POSITION and A.INNER_PLOT_POSITION together.
        WriteSetting("A","INNER_PLOT_POSITION","POSITION",".","グラフエリアオブジェクトの内部プロット位置を定義するElementPositionオブジェクトを設定します。");
        WriteSetting("A","IS_SAME_FONT_SIZE_FOR_ALL_AXES","BOOL","","関連するグラフエリアの軸のラベルのサイズが同じかどうかを示すフラグを設定します。");
        WriteSetting("A","NAME","STRING","","ChartAreaオブジェクトの一意の名前を設定します。(ChartNamedElement.Nameをオーバーライドします。)");
        WriteSetting("A","POSITION","POSITION",".","Chart内のChartAreaオブジェクトの位置を定義するElementPositionオブジェクトを設定します。");
        WriteSetting("A","SHADOW_COLOR","COLOR","","ChartAreaオブジェクトの影色を設定します。");
        WriteSetting("A","SHADOW_OFFSET","INT","","ChartAreaオブジェクトの影のオフセット(ピクセル単位)を設定します。");
        WriteSetting("A","VISIBLE","BOOL","","グラフエリアが表示されているかどうかを示すフラグを設定します。");
        // 3Dスタイル
        no_s = "3";
        // The 3D style rows are level 3 under class_s AREA_3D_STYLE, the value the area group's
        // "." row names. In help mode they read "A.AREA_3D_STYLE.ENABLE_3D=BOOL" and so on.
        class_s = "AREA_3D_STYLE";
        WriteSetting("A.AREA_3D_STYLE","ENABLE_3D","BOOL","","グラフエリアの3Dのオン/オフを切り替えるフラグを設定します。");
        WriteSetting("A.AREA_3D_STYLE","INCLINATION","INT","","3Dグラフエリアの水平軸を中心とする回転の角度を設定します。");
        WriteSetting("A.AREA_3D_STYLE","IS_CLUSTERED","BOOL","","横棒グラフまたは縦棒グラフのデータ系列がクラスター化される(つまり、別個の行に沿って表示される)かどうかを示すフラグを設定します。");
        WriteSetting("A.AREA_3D_STYLE","IS_RIGHT_ANGLE_AXES","BOOL","","等角投影を使用してグラフエリアを表示するかどうかを示すフラグを設定します。");
        WriteSetting("A.AREA_3D_STYLE","LIGHT_STYLE","LIGHT_STYLE","#","3Dグラフエリアのライティングのスタイルを設定します。");
        WriteSetting("A.AREA_3D_STYLE","PERSPECTIVE","INT","","3Dグラフエリアのパースペクティブの割合を設定します。");
        WriteSetting("A.AREA_3D_STYLE","POINT_DEPTH","INT","","3Dグラフエリアに表示されるデータポイントの深度を設定します。");
        WriteSetting("A.AREA_3D_STYLE","POINT_GAP_DEPTH","INT","","3Dグラフエリアの系列行間の距離を設定します。");
        WriteSetting("A.AREA_3D_STYLE","ROTATION","INT","","3Dグラフエリアの垂直軸を中心とする回転の角度を設定します。");
        WriteSetting("A.AREA_3D_STYLE","WALL_WIDTH","INT","","3Dグラフエリアに表示される壁面の幅を設定します。");
        // カーソル
        no_s = "3";
        // In help mode each row reads like "A.(CURSOR_X,CURSOR_Y).AUTO_SCROLL=BOOL", naming both
        // cursors. In tab mode the rows carry only CURSOR_X in the second column, and the area's
        // CURSOR_Y row points here through that same name.
        class_s ="CURSOR_X";
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","AUTO_SCROLL","BOOL","","範囲の選択操作がグラフエリアの境界を越えて行われた場合に、スクロールするかどうかを示すフラグを設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","AXIS_TYPE","AXIS_TYPE","#","カーソルのアタッチ先の軸の種類を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","INTERVAL","DOUBLE","","カーソルの間隔を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","INTERVAL_OFFSET","DOUBLE","","ユーザーによって設定されたカーソルと範囲選択を描画できる位置に影響する間隔のオフセットを設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","INTERVAL_OFFSET_TYPE","DATE_TIME_INTERVAL_TYPE","#","軸のカーソルと選択範囲の間隔のオフセットの種類を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","INTERVAL_TYPE","DATE_TIME_INTERVAL_TYPE","#","軸のカーソルと選択範囲の間隔の種類を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","IS_USER_ENABLED","BOOL","","カーソルのユーザーインターフェイスを有効または無効にするフラグを設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","IS_USER_SELECTION_ENABLED","BOOL","","範囲選択ユーザーインターフェイスを有効または無効にするフラグを設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","LINE_COLOR","COLOR","","カーソルの線の色を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","LINE_DASH_STYLE","CHART_DASH_STYLE","#","カーソルの線のスタイルを設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","LINE_WIDTH","INT","","カーソルの線の幅をピクセル単位で設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","POSITION","DOUBLE","","カーソルの位置を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","SELECTION_COLOR","COLOR","","データ範囲を強調表示する半透明の色を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","SELECTION_END","DOUBLE","","範囲選択の終了位置を設定します。");
        WriteSetting("A.(CURSOR_X,CURSOR_Y)","SELECTION_START","DOUBLE","","カーソルの選択範囲の開始位置を設定します。");
        // 共通属性
        no_s = "3";
        // This group serves the POSITION rows of the area, title and legend groups and the area's
        // inner plot position. The title and legend groups come later in the output, so a "." row
        // may name a group written before it as well as after it.
        class_s = "POSITION";
        WriteSetting("((A,L,T).POSITION,A.INNER_PLOT_POSITION)","AUTO","BOOL","","適用できるグラフ要素がChartコントロールによって自動的に配置されるかどうかを示す値を設定します。");
        WriteSetting("((A,L,T).POSITION,A.INNER_PLOT_POSITION)","HEIGHT","FLOAT","","グラフ要素の高さを設定します。");
        WriteSetting("((A,L,T).POSITION,A.INNER_PLOT_POSITION)","WIDTH","FLOAT","","グラフ要素の幅を設定します。");
        WriteSetting("((A,L,T).POSITION,A.INNER_PLOT_POSITION)","X","FLOAT","","適用できるグラフ要素の左上隅の相対X座標を設定します。");
        WriteSetting("((A,L,T).POSITION,A.INNER_PLOT_POSITION)","Y","FLOAT","","適用できるグラフ要素の左上隅の相対Y座標を設定します。");
        //////////////////////////////////////////////////////
        // タイトル
        no_s = "2";
        // The title group is a level-2 group under class_s T. Its heading is printed only in help
        // mode, and its rows use the plain, "#" and "." markers in the same way as the chart
        // group.
        class_s = "T";
        w_help_v("〇T.名前---タイトル(Titleクラス）に対する設定をします。");
        WriteSetting("T","ALIGNMENT","CONTENT_ALIGNMENT","#","タイトルの配置を設定します。");
        WriteSetting("T","BACK_COLOR","COLOR","","タイトルの背景色を設定します。");
        WriteSetting("T","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","タイトルの背景グラデーションの向きを設定します。グラデーションが使用されているかどうかも判断します。");
        WriteSetting("T","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","タイトルのハッチングスタイルを設定します。");
        WriteSetting("T","BACK_IMAGE","STRING","","タイトルの背景イメージを設定します。");
        WriteSetting("T","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","タイトルの背景イメージの配置を設定します。");
        WriteSetting("T","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","背景イメージが描画されるときに透明色として描画する色を設定します。");
        WriteSetting("T","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","タイトルの背景イメージの描画モードを設定します。");
        WriteSetting("T","BACK_SECONDARY_COLOR","COLOR","","タイトルの背景の2番目の色を設定します。");
        WriteSetting("T","BORDER_COLOR","COLOR","","タイトルの境界線の色を設定します。");
        WriteSetting("T","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","タイトルの境界線スタイルを設定します。");
        WriteSetting("T","BORDER_WIDTH","INT","","タイトルの境界線の幅を設定します。");
        WriteSetting("T","DOCKED_TO_CHART_AREA","STRING","","タイトルのドッキング先のChartAreaの名前を設定します。");
        WriteSetting("T","DOCKING","DOCKING","#","タイトルのドッキング先を決定する値を設定します。");
        WriteSetting("T","DOCKING_OFFSET","INT","","ドッキングされたタイトルの位置の正または負のオフセットを設定します。");
        WriteSetting("T","FONT","FONT","","タイトルのフォントを設定します。");
        WriteSetting("T","FORE_COLOR","COLOR","","タイトルのテキストの色を設定します。");
        WriteSetting("T","IS_DOCKED_INSIDE_CHART_AREA","BOOL","","タイトルをChartAreaオブジェクト内でドッキングするかどうかを指定するフラグを設定します。");
        WriteSetting("T","NAME","STRING","","Titleオブジェクトの一意の名前を設定します。(ChartNamedElement.Nameをオーバーライドします。)");
        // This "." row points back to the POSITION group written earlier, not to a new one. Adding
        // title-specific position members would need their own group and class_s, with this row's
        // type changed to match.
        WriteSetting("T","POSITION","POSITION",".","タイトルの位置の設定に使用できるElementPositionオブジェクトを設定します。");
        WriteSetting("T","SHADOW_COLOR","COLOR","","タイトルの影色を設定します。");
        WriteSetting("T","SHADOW_OFFSET","INT","","タイトルの影のオフセット(ピクセル単位)を設定します。");
        WriteSetting("T","TEXT","STRING","","タイトルのテキストを設定します。");
        WriteSetting("T","TEXT_ORIENTATION","TEXT_ORIENTATION","#","タイトルのテキストの向きを設定します。");
        WriteSetting("T","TEXT_STYLE","TEXT_STYLE","#","タイトルのテキストのスタイルを設定します。");
        WriteSetting("T","TOOL_TIP","STRING","","タイトルのツールヒントを設定します。");
        WriteSetting("T","VISIBLE","BOOL","","タイトルの可視性フラグを設定します。");
        //////////////////////////////////////////////////////
        // 凡例
        no_s = "2";
        // The legend group is level 2 under class_s L. no_s must be set back to 2 here because the
        // preceding groups leave it at whatever the last group assigned.
        class_s = "L";
        w_help_v("〇L.名前---凡例(Legendクラス）に対する設定をします。");
        // STRING_ALIGNMENT is the underscore form of StringAlignment, whose values are listed by
        // its enum loop at the end. The same type is reused by the legend title alignment and the
        // axis title alignment rows.
        WriteSetting("L","ALIGNMENT","STRING_ALIGNMENT","#","凡例の配置を設定します。");
        WriteSetting("L","AUTO_FIT_MIN_FONT_SIZE","INT","","凡例のテキストの自動調整アルゴリズムで使用できる最小のフォントサイズを設定します。");
        WriteSetting("L","BACK_COLOR","COLOR","","凡例の背景色を設定します。");
        WriteSetting("L","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","凡例の背景グラデーションの向きを設定します。グラデーションが使用されているかどうかも判断します。");
        WriteSetting("L","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","凡例のハッチングスタイルを設定します。");
        WriteSetting("L","BACK_IMAGE","STRING","","凡例の背景イメージを設定します。");
        WriteSetting("L","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","Unscaled描画モードに使用される背景イメージの配置を設定します。");
        WriteSetting("L","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","背景イメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("L","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","凡例の背景イメージの描画モードを設定します。");
        WriteSetting("L","BACK_SECONDARY_COLOR","COLOR","","凡例の背景の2番目の色を設定します。");
        WriteSetting("L","BORDER_COLOR","COLOR","","凡例の境界線の色を設定します。");
        WriteSetting("L","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","凡例の境界線スタイルを設定します。");
        WriteSetting("L","BORDER_WIDTH","INT","","凡例の境界線の幅を設定します。");
        WriteSetting("L","DOCKED_TO_CHART_AREA","STRING","","凡例のドッキング先のChartAreaの名前を設定します。");
        WriteSetting("L","DOCKING","DOCKING","#","凡例をドッキングするかどうかを決定する値を設定します。");
        WriteSetting("L","ENABLED","BOOL","","凡例が有効かどうかを示す値を設定します。");
        WriteSetting("L","FONT","FONT","","凡例のフォントプロパティの設定に使用するFontオブジェクトを設定します。");
        WriteSetting("L","FORE_COLOR","COLOR","","凡例のテキストの色を設定します。");
        WriteSetting("L","HEADER_SEPARATOR","LEGEND_SEPARATOR_STYLE","#","凡例の見出しに表示する区切り記号の種類を設定します。");
        WriteSetting("L","HEADER_SEPARATOR_COLOR","COLOR","","凡例の見出しの区切り記号の色を設定します。");
        WriteSetting("L","INSIDE_CHART_AREA","STRING","","凡例の描画先であるグラフエリアの名前を設定します。");
        WriteSetting("L","INTERLACED_ROWS","BOOL","","凡例の行をインターレース背景色で描画するかどうかを示すフラグを設定します。");
        WriteSetting("L","INTERLACED_ROWS_COLOR","COLOR","","凡例のインターレース行の背景色を設定します。");
        WriteSetting("L","IS_DOCKED_INSIDE_CHART_AREA","BOOL","","凡例をグラフエリアの内側にドッキングするか、外側にドッキングするかを示すフラグを設定します。");
        WriteSetting("L","IS_EQUALLY_SPACED_ITEMS","BOOL","","すべての凡例項目を等間隔で配置するかどうかを示すフラグを設定します。");
        WriteSetting("L","IS_TEXT_AUTO_FIT","BOOL","","凡例のテキストのサイズが自動的に設定されるかどうかを示すフラグを設定します。");
        WriteSetting("L","ITEM_COLUMN_SEPARATOR","LEGEND_SEPARATOR_STYLE","#","凡例のテーブル列に表示する区切り記号の種類を設定します。");
        WriteSetting("L","ITEM_COLUMN_SEPARATOR_COLOR","COLOR","","凡例のテーブル列の区切り記号の色を設定します。");
        WriteSetting("L","ITEM_COLUMN_SPACING","INT","","凡例のテーブル列の間隔を設定します。");
        // The description for this row is longer than most but is passed through unchanged.
        // WriteSetting adds no wrapping or escaping, so any tab inside a description would split
        // the tab-mode row into extra columns.
        WriteSetting("L","LEGEND_ITEM_ORDER","LEGEND_ITEM_ORDER","#","凡例項目を表示する順序を指定する値を設定します。このプロパティは、グラフの系列に自動的に追加された凡例項目にのみ影響します。カスタムの凡例項目には影響しません。");
        WriteSetting("L","LEGEND_STYLE","LEGEND_STYLE","#","凡例のスタイルを設定します。");
        WriteSetting("L","MAXIMUM_AUTO_SIZE","FLOAT","","グラフエリアの割合として示される、凡例の最大サイズを設定します。この値は自動レイアウトアルゴリズムで使用されます。");
        WriteSetting("L","NAME","STRING","","凡例の名前を設定します。(ChartNamedElement.Nameをオーバーライドします。)");
        WriteSetting("L","POSITION","POSITION",".","凡例の位置の設定に使用できるElementPositionオブジェクトを設定します。");
        WriteSetting("L","SHADOW_COLOR","COLOR","","凡例の影色を設定します。");
        WriteSetting("L","SHADOW_OFFSET","INT","","凡例の影のオフセット(ピクセル単位)を設定します。");
        WriteSetting("L","TABLE_STYLE","LEGEND_TABLE_STYLE","#","凡例のテーブルのスタイルを設定します。");
        WriteSetting("L","TEXT_WRAP_THRESHOLD","INT","","テキストを折り返す前に凡例に連続して表示できる文字数を設定します。");
        WriteSetting("L","TITLE","STRING","","凡例のタイトルのテキストを設定します。");
        WriteSetting("L","TITLE_ALIGNMENT","STRING_ALIGNMENT","#","凡例のタイトルの配置を設定します。");
        WriteSetting("L","TITLE_BACK_COLOR","COLOR","","凡例のタイトルの背景色を設定します。");
        WriteSetting("L","TITLE_FONT","FONT","","凡例のタイトルのフォントを設定します。");
        WriteSetting("L","TITLE_FORE_COLOR","COLOR","","凡例のタイトルのテキストの色を設定します。");
        WriteSetting("L","TITLE_SEPARATOR","LEGEND_SEPARATOR_STYLE","#","凡例のタイトルに表示する区切り記号の種類を設定します。");
        WriteSetting("L","TITLE_SEPARATOR_COLOR","COLOR","","凡例のタイトルの区切り記号の色を設定します。");
        //////////////////////////////////////////////////////
        // 軸
        no_s = "2";
        // All four axes share class_s X. The first argument (X,X2,Y,Y2) makes the help text list
        // them together, while tab rows carry only X, which is what the X2, Y and Y2 top-level
        // rows point to.
        class_s = "X";
        w_help_v("〇(X,X2,Y,Y2).名前---軸(Axisクラス）に対する設定をします。");
        WriteSetting("(X,X2,Y,Y2)","ARROW_STYLE","AXIS_ARROW_STYLE","#","2D軸の矢印のスタイルを設定します。このスタイルは3Dグラフエリアには適用されません。");
        WriteSetting("(X,X2,Y,Y2)","CROSSING","DOUBLE","","軸が関連付けられている軸と交差する位置を設定します。");
        WriteSetting("(X,X2,Y,Y2)","ENABLED","AXIS_ENABLED","#","軸が有効かどうかを示す値を設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERLACED_COLOR","COLOR","","インターレースされた背景の縞模様の色を設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERVAL","INT","","軸の間隔を設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERVAL_AUTO_MODE","INTERVAL_AUTO_MODE","#","軸上に固定数の間隔を使用するか、間隔の数を軸のサイズに応じて決めるかを指定するフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERVAL_OFFSET","DOUBLE","","軸の間隔のオフセットを設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERVAL_OFFSET_TYPE","DATE_TIME_INTERVAL_TYPE","#","軸の間隔のオフセットの種類を設定します。");
        WriteSetting("(X,X2,Y,Y2)","INTERVAL_TYPE","DATE_TIME_INTERVAL_TYPE","#","軸の間隔の種類を設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_INTERLACED","BOOL","","インターレースされた背景の縞模様が軸に表示されるかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_LABEL_AUTO_FIT","BOOL","","軸ラベルのサイズを自動調整するかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_LOGARITHMIC","BOOL","","軸が対数であるかどうかを示すフラグを設定します。対数グラフでは、0または負のデータ値を使用できません。");
        WriteSetting("(X,X2,Y,Y2)","IS_MARGIN_VISIBLE","BOOL","","軸にマージンを追加するかどうかを指定するフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_MARKS_NEXT_TO_AXIS","BOOL","","軸の交差するポイントが変更されたときに目盛りおよび軸ラベルが軸と一緒に移動するかどうかを指定するフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_REVERSED","BOOL","","軸を反転するかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2)","IS_STARTED_FROM_ZERO","BOOL","","すべてのデータポイント値が正の値であるときに軸の最小値を自動的に0に設定するかどうかを示すフラグを設定します。負のデータポイント値が存在する場合、データポイントの最小値が使用されます。");
        WriteSetting("(X,X2,Y,Y2)","LABEL_AUTO_FIT_MAX_FONT_SIZE","INT","","ラベルの自動調整アルゴリズムで使用できる最大のフォントサイズを設定します。");
        WriteSetting("(X,X2,Y,Y2)","LABEL_AUTO_FIT_MIN_FONT_SIZE","INT","","ラベルの自動調整アルゴリズムで使用できる最小のフォントサイズを設定します。");
        WriteSetting("(X,X2,Y,Y2)","LABEL_AUTO_FIT_STYLE","LABEL_AUTO_FIT_STYLES","#","軸に沿ったラベルの調整を可能にするために許容されるラベルの変更を設定します。");
        // LABEL_STYLE and the other "." rows in this group each name a level-3 group written below
        // under the same class_s: LABEL_STYLE, MAJOR_GRID, MAJOR_TICK_MARK, SCALE_BREAK_STYLE,
        // SCALE_VIEW and SCROLL_BAR.
        WriteSetting("(X,X2,Y,Y2)","LABEL_STYLE","LABEL_STYLE",".","軸のLabelStyleプロパティを設定します。");
        WriteSetting("(X,X2,Y,Y2)","LINE_COLOR","COLOR","","軸の線の色を設定します。");
        WriteSetting("(X,X2,Y,Y2)","LINE_DASH_STYLE","CHART_DASH_STYLE","#","軸の線スタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2)","LINE_WIDTH","INT","","軸の線の幅(ピクセル単位)を設定します。");
        WriteSetting("(X,X2,Y,Y2)","LOGARITHM_BASE","DOUBLE","","対数軸の対数の底の値を設定します。");
        WriteSetting("(X,X2,Y,Y2)","MAJOR_GRID","MAJOR_GRID",".","軸のグリッド線のプロパティの設定に使用されるGridオブジェクトを設定します。");
        WriteSetting("(X,X2,Y,Y2)","MAJOR_TICK_MARK","MAJOR_TICK_MARK",".","軸の目盛りのプロパティの設定に使用されるTickMarkオブジェクトを設定します。");
        WriteSetting("(X,X2,Y,Y2)","MAXIMUM","DOUBLE","","軸の最大値を設定します。");
        WriteSetting("(X,X2,Y,Y2)","MAXIMUM_AUTO_SIZE","FLOAT","","グラフエリアの割合として示される、軸の最大サイズを設定します。この値は自動レイアウトアルゴリズムで使用されます。");
        WriteSetting("(X,X2,Y,Y2)","MINIMUM","DOUBLE","","軸の最小値を設定します。");
        // MINOR_GRID names MAJOR_GRID as its type, and MINOR_TICK_MARK names MAJOR_TICK_MARK,
        // because each pair is written as one group. The help prefixes (MAJOR_GRID,MINOR_GRID) and
        // (MAJOR_TICK_MARK,MINOR_TICK_MARK) reflect this.
        WriteSetting("(X,X2,Y,Y2)","MINOR_GRID","MAJOR_GRID",".","軸の補助グリッド線の属性の指定に使用されるGridオブジェクトを設定します。");
        WriteSetting("(X,X2,Y,Y2)","MINOR_TICK_MARK","MAJOR_TICK_MARK",".","軸の補助目盛りのプロパティの設定に使用されるTickMarkオブジェクトを設定します。");
        WriteSetting("(X,X2,Y,Y2)","NAME","STRING","","軸の名前を設定します。(ChartNamedElement.Nameをオーバーライドします。)");
        WriteSetting("(X,X2,Y,Y2)","SCALE_BREAK_STYLE","SCALE_BREAK_STYLE",".","軸のスケール区切りのスタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2)","SCALE_VIEW","SCALE_VIEW",".","軸のビューを設定します。");
        WriteSetting("(X,X2,Y,Y2)","SCROLL_BAR","SCROLL_BAR",".","軸のスクロールバーを設定します。");
        WriteSetting("(X,X2,Y,Y2)","TEXT_ORIENTATION","TEXT_ORIENTATION","#","軸のタイトルのテキストの向きを設定します。");
        WriteSetting("(X,X2,Y,Y2)","TITLE","STRING","","軸のタイトルを設定します。");
        WriteSetting("(X,X2,Y,Y2)","TITLE_ALIGNMENT","STRING_ALIGNMENT","#","軸のタイトルの配置を設定します。");
        WriteSetting("(X,X2,Y,Y2)","TITLE_FONT","FONT","","軸のタイトルのフォントプロパティを設定します。");
        WriteSetting("(X,X2,Y,Y2)","TITLE_FORE_COLOR","COLOR","","軸のタイトルのテキストの色を設定します。");
        WriteSetting("(X,X2,Y,Y2)","TOOL_TIP","STRING","","軸に使用されるツールヒントを設定します。");
       // グリッド線と目盛り線
        no_s = "3";
        // The grid group is level 3 under class_s MAJOR_GRID and covers both major and minor grids
        // of all four axes. The prefix "(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)" appears only in help
        // mode.
        class_s = "MAJOR_GRID";
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","ENABLED","BOOL","","グリッド線または補助グリッド線が有効かどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","INTERVAL","INT","","グリッド線間または補助グリッド線間の間隔を設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","INTERVAL_OFFSET","DOUBLE","","グリッド線のオフセットを設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","INTERVAL_OFFSET_TYPE","DATE_TIME_INTERVAL_TYPE","#","グリッド線および補助グリッド線の間隔のオフセットの種類を設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","INTERVAL_TYPE","DATE_TIME_INTERVAL_TYPE","#","グリッド線または補助グリッド線の間隔の種類を設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","LINE_COLOR","COLOR","","グリッド線の色を設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","LINE_DASH_STYLE","CHART_DASH_STYLE","#","グリッド線のスタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_GRID,MINOR_GRID)","LINE_WIDTH","INT","","グリッド線および補助グリッド線の幅を設定します。");
        // no_s is already 3 from the grid group. Assigning it again keeps the tick mark group at
        // level 3 even if the groups are reordered or a level-2 group is inserted between them.
        no_s = "3";
        class_s = "MAJOR_TICK_MARK";
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","ENABLED","BOOL","","グリッド線または補助グリッド線が有効かどうかを示すフラグを設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","INTERVAL","INT","","グリッド線間または補助グリッド線間の間隔を設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","INTERVAL_OFFSET","DOUBLE","","グリッド線のオフセットを設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","INTERVAL_OFFSET_TYPE","DATE_TIME_INTERVAL_TYPE","#","グリッド線および補助グリッド線の間隔のオフセットの種類を設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","INTERVAL_TYPE","DATE_TIME_INTERVAL_TYPE","#","グリッド線または補助グリッド線の間隔の種類を設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","LINE_COLOR","COLOR","","グリッド線の色を設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","LINE_DASH_STYLE","CHART_DASH_STYLE","#","グリッド線のスタイルを設定します。(Gridから継承されます。)");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","LINE_WIDTH","INT","","グリッド線および補助グリッド線の幅を設定します。(Gridから継承されます。)");
        // SIZE and TICK_MARK_STYLE appear only in the tick mark group, not in the grid group. That
        // is why the two groups are written separately, even though their first eight rows carry
        // the same names and types.
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","SIZE","FLOAT","","目盛りの長さを設定します。長さは、軸に応じて、グラフイメージの高さまたは幅の割合を表す単位で示されます。");
        WriteSetting("(X,X2,Y,Y2).(MAJOR_TICK_MARK,MINOR_TICK_MARK)","TICK_MARK_STYLE","TICK_MARK_STYLE","#","目盛りスタイルを設定します。");
        //軸ラベル
        no_s = "3";
        // The label style group is level 3 under class_s LABEL_STYLE, matching the axis group's
        // "." row. In help mode names read like "(X,X2,Y,Y2).LABEL_STYLE.ANGLE=INT".
        class_s = "LABEL_STYLE";
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","ANGLE","INT","","フォントが描画される角度を表す値を設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","ENABLED","BOOL","","ラベルが有効かどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","FONT","FONT","","ラベルのフォントを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","FORE_COLOR","COLOR","","ラベルの色を設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","FORMAT","STRING","","ラベルテキストの書式指定文字列を設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","INTERVAL","DOUBLE","","ラベル間隔のサイズを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","INTERVAL_OFFSET","DOUBLE","","ラベル間隔のオフセットを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","INTERVAL_OFFSET_TYPE","DATE_TIME_INTERVAL_TYPE","#","ラベル間隔のオフセットの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","INTERVAL_TYPE","DATE_TIME_INTERVAL_TYPE","#","ラベル間隔のサイズの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","IS_END_LABEL_VISIBLE","BOOL","","ラベルが軸の両端に表示されるかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","IS_STAGGERED","BOOL","","オフセット付きでラベルが表示されるかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).LABEL_STYLE","TRUNCATED_LABELS","BOOL","","ラベルが切り捨て可能かどうかを示すフラグを設定します。");
        // スクロールバー
        no_s = "3";
        // The scroll bar group is level 3 under class_s SCROLL_BAR. Its BUTTON_STYLE row refers to
        // SCROLL_BAR_BUTTON_STYLES, the underscore form of the ScrollBarButtonStyles enum listed
        // at the end.
        class_s = "SCROLL_BAR";
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","BACK_COLOR","COLOR","","スクロールバーの背景色を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","BUTTON_COLOR","COLOR","","スクロールバーボタンの色を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","BUTTON_STYLE","SCROLL_BAR_BUTTON_STYLES","#","スクロールバーボタンのスタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","ENABLED","BOOL","","スクロールバーが有効かどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","IS_POSITIONED_INSIDE","BOOL","","スクロールバーがグラフエリアの内側または外側に配置されているかどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","LINE_COLOR","COLOR","","スクロールバーの線の色を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCROLL_BAR","SIZE","DOUBLE","","スクロールバーの幅をピクセル単位で設定します。");
        // スケール区切り
        no_s = "3";
        // The scale break group is level 3 under class_s SCALE_BREAK_STYLE. START_FROM_ZERO is
        // both the setting name and its enum type, written with "#" so that help mode prints
        // "START_FROM_ZERO=START_FROM_ZEROの種類".
        class_s = "SCALE_BREAK_STYLE";
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","BREAK_LINE_STYLE","BREAK_LINE_STYLE","#","スケール区切りを描画するために使用される区切り線のスタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","COLLAPSIBLE_SPACE_THRESHOLD","INT","","スケール区切りが描画されるグラフ上の空間のしきい値を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","ENABLED","BOOL","","スケール区切りが有効かどうかを示すフラグを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","LINE_COLOR","COLOR","","スケール区切り線の色を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","LINE_DASH_STYLE","CHART_DASH_STYLE","#","スケール区切り線のスタイルを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","LINE_WIDTH","INT","","スケール区切り線の幅を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","MAX_NUMBER_OF_BREAKS","INT","","グラフに表示されるスケール区切りの最大数を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","SPACING","DOUBLE","","スケール区切りの線間の間隔を設定します。間隔はY軸の割合として表されます。");
        WriteSetting("(X,X2,Y,Y2).SCALE_BREAK_STYLE","START_FROM_ZERO","START_FROM_ZERO","#","スケール区切りを0から開始するかどうかを示すStartFromZero列挙値を設定します。");
        // スケール・ビュー
        no_s = "3";
        // The scale view group is level 3 under class_s SCALE_VIEW. Each size or position value is
        // paired with a DATE_TIME_INTERVAL_TYPE row giving its unit.
        class_s = "SCALE_VIEW";
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","MIN_SIZE","DOUBLE","","AxisScaleViewオブジェクトの最小サイズを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","MIN_SIZE_TYPE","DATE_TIME_INTERVAL_TYPE","#","MinSizeプロパティの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","POSITION","DOUBLE","","スケールビューの位置を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SIZE","DOUBLE","","スケールビューのサイズを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SIZE_TYPE","DATE_TIME_INTERVAL_TYPE","#","Sizeプロパティの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SMALL_SCROLL_MIN_SIZE","DOUBLE","","小さいスクロールの最小サイズを設定します。小さいスクロールのサイズが設定されていない場合にのみ使用されます。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SMALL_SCROLL_MIN_SIZE_TYPE","DATE_TIME_INTERVAL_TYPE","#","SmallScrollMinSizeプロパティの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SMALL_SCROLL_SIZE","DOUBLE","","小さいスクロールのサイズを設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","SMALL_SCROLL_SIZE_TYPE","DATE_TIME_INTERVAL_TYPE","#","SmallScrollMinSizeプロパティの単位を設定します。");
        WriteSetting("(X,X2,Y,Y2).SCALE_VIEW","ZOOMABLE","BOOL","","ズーム用のユーザーインターフェイスが有効かどうかを示すフラグを設定します");
        //////////////////////////////////////////////////////
        // グラフ
        no_s = "2";
        // The series group has an empty class_s, so its tab rows start with "2\t\t". In help mode
        // the empty first argument drops both the prefix and its dot, giving names like
        // "CHART_TYPE=SERIES_CHART_TYPEの種類".
        class_s = "";
        w_help_v("〇.名前---グラフの設定をします。(ChartTypeが開始となります)");
        // CHART_TYPE is written first, ahead of the otherwise alphabetical rows, in line with the
        // top-level series row's note that a series begins with ChartType.
        WriteSetting("","CHART_TYPE","SERIES_CHART_TYPE","#","系列のグラフの種類を設定します。");
        WriteSetting("","AXIS_LABEL","STRING","","系列の軸ラベルのテキストを設定します。(DataPointCustomProperties.AxisLabelをオーバーライドします。)");
        WriteSetting("","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","背景のグラデーションスタイルを設定します。");
        WriteSetting("","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","背景のハッチングスタイルを設定します。");
        WriteSetting("","BACK_IMAGE","STRING","","データポイントの背景イメージを設定します。");
        WriteSetting("","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","Unscaled描画モードに使用される背景イメージの配置を設定します。");
        WriteSetting("","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","背景イメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","背景イメージの描画モードを設定します。");
        WriteSetting("","BACK_SECONDARY_COLOR","COLOR","","背景の2番目の色を設定します。");
        WriteSetting("","BORDER_COLOR","COLOR","","データポイントの境界線の色を設定します。");
        WriteSetting("","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","データポイントの境界線スタイルを設定します。");
        WriteSetting("","BORDER_WIDTH","INT","","データポイントの境界線の幅を設定します。");
        WriteSetting("","CHART_AREA","STRING","","データ系列を描画するために使用されるChartAreaオブジェクトの名前を設定します(存在する場合)。");
        WriteSetting("","CHART_TYPE_NAME","STRING","","系列を描画するために使用されるグラフの種類の名前を設定します。");
        WriteSetting("","COLOR","COLOR","","データポイントの色を設定します。");
        WriteSetting("","CUSTOM_PROPERTIES","STRING","","データポイントのカスタムプロパティを設定します。カスタムプロパティは、AttrName1=Value1、AttrName2=Value2という書式で指定できます。");
        WriteSetting("","EMPTY_POINT_STYLE","EMPTY_POINT_STYLE",".","空としてマークされるポイントの描画スタイルを設定します。");
        WriteSetting("","ENABLED","BOOL","","表示されたグラフ上に系列が表示されるかどうかを示すフラグを設定します。");
        WriteSetting("","IS_VALUE_SHOWN_AS_LABEL","BOOL","","ラベルにデータポイントの値を表示するかどうかを示すフラグを設定します。");
        WriteSetting("","IS_VISIBLE_IN_LEGEND","BOOL","","凡例に項目を表示するかどうかを示すフラグを設定します。");
        WriteSetting("","IS_X_VALUE_INDEXED","BOOL","","データポイントのインデックスがX値に使用されるかどうかを示すフラグを設定します。");
        WriteSetting("","LABEL","STRING","","データポイントラベルのテキストを設定します。");
        WriteSetting("","LABEL_ANGLE","INT","","データポイントラベルの角度を設定します。");
        WriteSetting("","LABEL_BACK_COLOR","COLOR","","データポイントラベルの背景色を設定します。");
        WriteSetting("","LABEL_BORDER_COLOR","COLOR","","データポイントラベルの境界線の色を設定します。");
        WriteSetting("","LABEL_BORDER_DASH_STYLE","CHART_DASH_STYLE","#","ラベルの境界線スタイルを設定します。");
        WriteSetting("","LABEL_BORDER_WIDTH","INT","","ラベルの境界線の幅を設定します。");
        WriteSetting("","LABEL_FORE_COLOR","COLOR","","ラベルのテキストの色を設定します。");
        WriteSetting("","LABEL_FORMAT","STRING","","データポイントラベルの書式を設定します。");
        WriteSetting("","LABEL_TOOL_TIP","STRING","","データポイントラベルのツールヒントを設定します。");
        WriteSetting("","LEGEND","STRING","","Legendオブジェクトに関連付けられた系列の名前を設定します。");
        WriteSetting("","LEGEND_TEXT","STRING","","凡例項目のテキストを設定します。");
        WriteSetting("","LEGEND_TOOL_TIP","STRING","","凡例項目のツールヒントを設定します。");
        WriteSetting("","MARKER_BORDER_COLOR","COLOR","","マーカーの境界線の色を設定します。");
        WriteSetting("","MARKER_BORDER_WIDTH","INT","","マーカーの境界線の幅を設定します。");
        WriteSetting("","MARKER_COLOR","COLOR","","マーカーの色を設定します。");
        WriteSetting("","MARKER_IMAGE","STRING","","マーカーイメージを設定します。");
        WriteSetting("","MARKER_IMAGE_TRANSPARENT_COLOR","COLOR","","マーカーイメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("","MARKER_SIZE","INT","","マーカーのサイズを設定します。");
        WriteSetting("","MARKER_STEP","INT","","データポイントのマーカーを表示する頻度を決定する値を設定します。");
        WriteSetting("","MARKER_STYLE","MARKER_STYLE","#","マーカースタイルを設定します。");
        WriteSetting("","NAME","STRING","","Series　オブジェクトの一意の名前を設定します。(ChartNamedElement.Nameをオーバーライドします。)");
        WriteSetting("","PALETTE","CHART_COLOR_PALETTE","#","Seriesオブジェクトのカラーパレットを設定します。");
        WriteSetting("","SHADOW_COLOR","COLOR","","系列の影色を設定します。");
        WriteSetting("","SHADOW_OFFSET","INT","","系列の影のオフセット(ピクセル単位)を設定します。");
        WriteSetting("","SMART_LABEL_STYLE","SMART_LABEL_STYLE",".","スマートラベルのスタイルを設定します。");
        WriteSetting("","TOOL_TIP","STRING","","ツールヒントを設定します。");
        WriteSetting("","X_AXIS_TYPE","AXIS_TYPE","#","系列のX軸の種類を設定します。");
        WriteSetting("","X_VALUE_MEMBER","STRING","","系列のX値にデータをバインドするために使用されるグラフのデータソースのメンバーを設定します。");
        WriteSetting("","X_VALUE_TYPE","CHART_VALUE_TYPE","#","X軸に沿ってプロットされる値の型を設定します。");
        WriteSetting("","Y_AXIS_TYPE","AXIS_TYPE","#","系列のY軸の種類を設定します。");
        WriteSetting("","Y_VALUE_MEMBERS","STRING","","系列のY値にデータをバインドするために使用されるグラフのデータソースのメンバー列を設定します。");
        WriteSetting("","Y_VALUES_PER_POINT","INT","","SeriesのDataPointオブジェクトで許可されているY値の最大数を設定します。");
        WriteSetting("","Y_VALUE_TYPE","CHART_VALUE_TYPE","#","系列に格納されるデータポイントのY値のデータ型を設定します。");
        // A "[" fourth argument is copied as is into the tab-mode fourth column. Help mode has no
        // branch for it, so it prints like a plain value, as "MAX_PIXEL_POINT_WIDTH=INT".
        WriteSetting("","MAX_PIXEL_POINT_WIDTH","INT","[","最大のデータポイントの幅をピクセル単位で指定します。([\"MaxPixelPointWidth\"]=\"文字列\")");
        WriteSetting("","MIN_PIXEL_POINT_WIDTH","INT","[","最小のデータポイントの幅をピクセル単位で指定します。([\"MinPixelPointWidth\"]=\"文字列\")");
        WriteSetting("","POINT_WIDTH","INT","[","データポイントの幅をピクセル単位で指定します。([\"PointWidth\"]=\"文字列\")　");
        // 空の点設定
        no_s = "3";
        // The empty point group is level 3 under class_s EMPTY_POINT_STYLE, named by the series
        // group's "." row. Here the first argument is the bare group name, so help names read
        // "EMPTY_POINT_STYLE.AXIS_LABEL=STRING".
        class_s = "EMPTY_POINT_STYLE";
        WriteSetting("EMPTY_POINT_STYLE","AXIS_LABEL","STRING","","データポイント、系列、または空のポイントのX軸のラベルのテキストを設定します。このプロパティは、関連するAxisオブジェクトにカスタムラベルが指定されていない場合にのみ使用されます。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_GRADIENT_STYLE","GRADIENT_STYLE","#","背景のグラデーションスタイルを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_HATCH_STYLE","CHART_HATCH_STYLE","#","背景のハッチングスタイルを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_IMAGE","STRING","","データポイントの背景イメージを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_IMAGE_ALIGNMENT","CHART_IMAGE_ALIGNMENT_STYLE","#","Unscaled描画モードに使用される背景イメージの配置を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_IMAGE_TRANSPARENT_COLOR","COLOR","","背景イメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_IMAGE_WRAP_MODE","CHART_IMAGE_WRAP_MODE","#","背景イメージの描画モードを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BACK_SECONDARY_COLOR","COLOR","","背景の2番目の色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BORDER_COLOR","COLOR","","データポイントの境界線の色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BORDER_DASH_STYLE","CHART_DASH_STYLE","#","データポイントの境界線スタイルを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","BORDER_WIDTH","INT","","データポイントの境界線の幅を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","COLOR","COLOR","","データポイントの色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","CUSTOM_PROPERTIES","STRING","","データポイントのカスタムプロパティを設定します。カスタムプロパティは、AttrName1=Value1、AttrName2=Value2という書式で指定できます。");
        WriteSetting("EMPTY_POINT_STYLE","FONT","FONT","","データポイントのフォントを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","IS_VALUE_SHOWN_AS_LABEL","BOOL","","ラベルにデータポイントの値を表示するかどうかを示すフラグを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","IS_VISIBLE_IN_LEGEND","BOOL","","凡例に項目を表示するかどうかを示すフラグを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL","STRING","","データポイントラベルのテキストを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_ANGLE","INT","","データポイントラベルの角度を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_BACK_COLOR","COLOR","","データポイントラベルの背景色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_BORDER_COLOR","COLOR","","データポイントラベルの境界線の色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_BORDER_DASH_STYLE","CHART_DASH_STYLE","#","ラベルの境界線スタイルを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_BORDER_WIDTH","INT","","ラベルの境界線の幅を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_FORE_COLOR","COLOR","","ラベルのテキストの色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_FORMAT","STRING","","データポイントラベルの書式を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LABEL_TOOL_TIP","STRING","","データポイントラベルのツールヒントを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LEGEND_TEXT","STRING","","凡例項目のテキストを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","LEGEND_TOOL_TIP","STRING","","凡例項目のツールヒントを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_BORDER_COLOR","COLOR","","マーカーの境界線の色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_BORDER_WIDTH","INT","","マーカーの境界線の幅を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_COLOR","COLOR","","マーカーの色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_IMAGE","STRING","","マーカーイメージを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_IMAGE_TRANSPARENT_COLOR","COLOR","","マーカーイメージが描画されるときに透明色で置き換えられる色を設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_SIZE","INT","","マーカーのサイズを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","MARKER_STYLE","MARKER_STYLE","#","マーカースタイルを設定します。");
        WriteSetting("EMPTY_POINT_STYLE","NAME","STRING","","グラフ要素の名前を設定します。(ChartNamedElementから継承されます。)");
        WriteSetting("EMPTY_POINT_STYLE","TOOL_TIP","STRING","","ツールヒントを設定します。");
        // スマートラベルスタイル
        no_s = "3";
        // The smart label group is level 3 under class_s SMART_LABEL_STYLE. It is the last setting
        // group, so no_s and class_s keep these values once the enum rows start; w_enum_v does not
        // read them.
        class_s = "SMART_LABEL_STYLE";
        WriteSetting("SMART_LABEL_STYLE","ALLOW_OUTSIDE_PLOT_AREA","LABEL_OUTSIDE_PLOT_AREA_STYLE","#","SmartLabelStyleオブジェクトをプロットエリアの外部に描画できるかどうかを示すフラグを設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_BACK_COLOR","COLOR","","ラベルの吹き出しの背景色を設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_LINE_ANCHOR_CAP_STYLE","LINE_ANCHOR_CAP_STYLE","#","ラベルの引き出し線のアンカーキャップのスタイルを設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_LINE_COLOR","COLOR","","ラベルの引き出し線の色を設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_LINE_DASH_STYLE","CHART_DASH_STYLE","#","ラベルの引き出し線のスタイルを設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_LINE_WIDTH","INT","","ラベルの引き出し線の幅を設定します。");
        WriteSetting("SMART_LABEL_STYLE","CALLOUT_STYLE","LABEL_CALLOUT_STYLE","#","再配置されたSmartLabelStyleオブジェクトの吹き出しスタイルを設定します。");
        WriteSetting("SMART_LABEL_STYLE","ENABLED","BOOL","","SmartLabelStyleアルゴリズムを有効にするかどうかを示すフラグを設定します。");
        WriteSetting("SMART_LABEL_STYLE","IS_MARKER_OVERLAPPING_ALLOWED","BOOL","","データポイントのラベルがポイントマーカーに重なるのを許可するかどうかを指定するフラグを設定します。");
        WriteSetting("SMART_LABEL_STYLE","IS_OVERLAPPED_HIDDEN","BOOL","","再配置できない重なったラベルを非表示にするかどうかを示すフラグを設定します。");
        WriteSetting("SMART_LABEL_STYLE","MAX_MOVING_DISTANCE","DOUBLE","","重なったSmartLabelStyleオブジェクトをマーカーから移動できる最長距離をピクセル単位で設定します。");
        WriteSetting("SMART_LABEL_STYLE","MIN_MOVING_DISTANCE","DOUBLE","","重なったSmartLabelStyleオブジェクトをマーカーから移動できる最短距離をピクセル単位で設定します。");
        WriteSetting("SMART_LABEL_STYLE","MOVING_DIRECTION","LABEL_ALIGNMENT_STYLES","#","重なったSmartLabelStyleオブジェクトを移動できる方向を設定します。");
        //
        // 列挙体出力
        foreach (   AccessibleRole                       enum_element in    Enum.GetValues(typeof(AccessibleRole                      ))) w_enum_v("AccessibleRole"                      ,    enum_element.ToString());
        // Each loop passes the enum type name and the ToString name of every value to w_enum_v,
        // which writes one row per value. Enum.GetValues returns the values sorted by their
        // underlying numbers, so each type's names come out in numeric rather than declaration
        // order.
        foreach (   AntiAliasingStyles                   enum_element in    Enum.GetValues(typeof(AntiAliasingStyles                  ))) w_enum_v("AntiAliasingStyles"                  ,    enum_element.ToString());
        // For AreaAlignmentOrientations and its value Vertical, tab mode writes
        // "4\tAREA_ALIGNMENT_ORIENTATIONS\tVERTICAL\t\t\t" and help mode writes
        // "<br>AREA_ALIGNMENT_ORIENTATIONSの種類:VERTICAL". This holds where z_p.upper_s upper-cases
        // each letter and z_p.e3s_b picks the converted branch for this type.
        foreach (   AreaAlignmentOrientations            enum_element in    Enum.GetValues(typeof(AreaAlignmentOrientations           ))) w_enum_v("AreaAlignmentOrientations"           ,    enum_element.ToString());
        foreach (   AreaAlignmentStyles                  enum_element in    Enum.GetValues(typeof(AreaAlignmentStyles                 ))) w_enum_v("AreaAlignmentStyles"                 ,    enum_element.ToString());
        foreach (   AxisArrowStyle                       enum_element in    Enum.GetValues(typeof(AxisArrowStyle                      ))) w_enum_v("AxisArrowStyle"                      ,    enum_element.ToString());
        foreach (   AxisEnabled                          enum_element in    Enum.GetValues(typeof(AxisEnabled                         ))) w_enum_v("AxisEnabled"                         ,    enum_element.ToString());
        foreach (   AxisType                             enum_element in    Enum.GetValues(typeof(AxisType                            ))) w_enum_v("AxisType"                            ,    enum_element.ToString());
        foreach (   BorderSkinStyle                      enum_element in    Enum.GetValues(typeof(BorderSkinStyle                     ))) w_enum_v("BorderSkinStyle"                     ,    enum_element.ToString());
        foreach (   BreakLineStyle                       enum_element in    Enum.GetValues(typeof(BreakLineStyle                      ))) w_enum_v("BreakLineStyle"                      ,    enum_element.ToString());
        foreach (   ChartColorPalette                    enum_element in    Enum.GetValues(typeof(ChartColorPalette                   ))) w_enum_v("ChartColorPalette"                   ,    enum_element.ToString());
        foreach (   ChartDashStyle                       enum_element in    Enum.GetValues(typeof(ChartDashStyle                      ))) w_enum_v("ChartDashStyle"                      ,    enum_element.ToString());
        foreach (   ChartHatchStyle                      enum_element in    Enum.GetValues(typeof(ChartHatchStyle                     ))) w_enum_v("ChartHatchStyle"                     ,    enum_element.ToString());
        foreach (   ChartImageAlignmentStyle             enum_element in    Enum.GetValues(typeof(ChartImageAlignmentStyle            ))) w_enum_v("ChartImageAlignmentStyle"            ,    enum_element.ToString());
        foreach (   ChartImageWrapMode                   enum_element in    Enum.GetValues(typeof(ChartImageWrapMode                  ))) w_enum_v("ChartImageWrapMode"                  ,    enum_element.ToString());
        foreach (   ChartValueType                       enum_element in    Enum.GetValues(typeof(ChartValueType                      ))) w_enum_v("ChartValueType"                      ,    enum_element.ToString());
        foreach (   ContentAlignment                     enum_element in    Enum.GetValues(typeof(ContentAlignment                    ))) w_enum_v("ContentAlignment"                    ,    enum_element.ToString());
        foreach (   DateTimeIntervalType                 enum_element in    Enum.GetValues(typeof(DateTimeIntervalType                ))) w_enum_v("DateTimeIntervalType"                ,    enum_element.ToString());
        foreach (   Docking                              enum_element in    Enum.GetValues(typeof(Docking                             ))) w_enum_v("Docking"                             ,    enum_element.ToString());
        foreach (   DockStyle                            enum_element in    Enum.GetValues(typeof(DockStyle                           ))) w_enum_v("DockStyle"                           ,    enum_element.ToString());
        // FontStyle is a flags enum, but Enum.GetValues yields only its named values, so combined
        // styles such as Bold and Italic together produce no row of their own.
        foreach (   FontStyle                            enum_element in    Enum.GetValues(typeof(FontStyle                           ))) w_enum_v("FontStyle"                           ,    enum_element.ToString());
        foreach (   GradientStyle                        enum_element in    Enum.GetValues(typeof(GradientStyle                       ))) w_enum_v("GradientStyle"                       ,    enum_element.ToString());
        foreach (   ImageLayout                          enum_element in    Enum.GetValues(typeof(ImageLayout                         ))) w_enum_v("ImageLayout"                         ,    enum_element.ToString());
        foreach (   IntervalAutoMode                     enum_element in    Enum.GetValues(typeof(IntervalAutoMode                    ))) w_enum_v("IntervalAutoMode"                    ,    enum_element.ToString());
        foreach (   LabelAlignmentStyles                 enum_element in    Enum.GetValues(typeof(LabelAlignmentStyles                ))) w_enum_v("LabelAlignmentStyles"                ,    enum_element.ToString());
        foreach (   LabelAutoFitStyles                   enum_element in    Enum.GetValues(typeof(LabelAutoFitStyles                  ))) w_enum_v("LabelAutoFitStyles"                  ,    enum_element.ToString());
        foreach (   LabelCalloutStyle                    enum_element in    Enum.GetValues(typeof(LabelCalloutStyle                   ))) w_enum_v("LabelCalloutStyle"                   ,    enum_element.ToString());
        foreach (   LabelOutsidePlotAreaStyle            enum_element in    Enum.GetValues(typeof(LabelOutsidePlotAreaStyle           ))) w_enum_v("LabelOutsidePlotAreaStyle"           ,    enum_element.ToString());
        foreach (   LegendItemOrder                      enum_element in    Enum.GetValues(typeof(LegendItemOrder                     ))) w_enum_v("LegendItemOrder"                     ,    enum_element.ToString());
        foreach (   LegendSeparatorStyle                 enum_element in    Enum.GetValues(typeof(LegendSeparatorStyle                ))) w_enum_v("LegendSeparatorStyle"                ,    enum_element.ToString());
        foreach (   LegendStyle                          enum_element in    Enum.GetValues(typeof(LegendStyle                         ))) w_enum_v("LegendStyle"                         ,    enum_element.ToString());
        foreach (   LegendTableStyle                     enum_element in    Enum.GetValues(typeof(LegendTableStyle                    ))) w_enum_v("LegendTableStyle"                    ,    enum_element.ToString());
        foreach (   LightStyle                           enum_element in    Enum.GetValues(typeof(LightStyle                          ))) w_enum_v("LightStyle"                          ,    enum_element.ToString());
        foreach (   LineAnchorCapStyle                   enum_element in    Enum.GetValues(typeof(LineAnchorCapStyle                  ))) w_enum_v("LineAnchorCapStyle"                  ,    enum_element.ToString());
        foreach (   MarkerStyle                          enum_element in    Enum.GetValues(typeof(MarkerStyle                         ))) w_enum_v("MarkerStyle"                         ,    enum_element.ToString());
        foreach (   RightToLeft                          enum_element in    Enum.GetValues(typeof(RightToLeft                         ))) w_enum_v("RightToLeft"                         ,    enum_element.ToString());
        foreach (   ScrollBarButtonStyles                enum_element in    Enum.GetValues(typeof(ScrollBarButtonStyles               ))) w_enum_v("ScrollBarButtonStyles"               ,    enum_element.ToString());
        // SeriesChartType has many values, and each gets its own row. The series group's
        // CHART_TYPE row refers to this list through the name SERIES_CHART_TYPE.
        foreach (   SeriesChartType                      enum_element in    Enum.GetValues(typeof(SeriesChartType                     ))) w_enum_v("SeriesChartType"                     ,    enum_element.ToString());
        foreach (   StartFromZero                        enum_element in    Enum.GetValues(typeof(StartFromZero                       ))) w_enum_v("StartFromZero"                       ,    enum_element.ToString());
        foreach (   StringAlignment                      enum_element in    Enum.GetValues(typeof(StringAlignment                     ))) w_enum_v("StringAlignment"                     ,    enum_element.ToString());
        foreach (   TextAntiAliasingQuality              enum_element in    Enum.GetValues(typeof(TextAntiAliasingQuality             ))) w_enum_v("TextAntiAliasingQuality"             ,    enum_element.ToString());
        foreach (   TextOrientation                      enum_element in    Enum.GetValues(typeof(TextOrientation                     ))) w_enum_v("TextOrientation"                     ,    enum_element.ToString());
        foreach (   TextStyle                            enum_element in    Enum.GetValues(typeof(TextStyle                           ))) w_enum_v("TextStyle"                           ,    enum_element.ToString());
        foreach (   TickMarkStyle                        enum_element in    Enum.GetValues(typeof(TickMarkStyle                       ))) w_enum_v("TickMarkStyle"                       ,    enum_element.ToString());
        // The result is the static rc_b. WriteLine sets it to true when a write fails, and nothing
        // in this class resets it between calls.
        return rc_b;
    }
    // 列挙体行出力
    public void w_enum_v(string s1_si,string s2_si) {
        // In tab mode the row has six columns: "4", the type, the value and three empty columns,
        // so it lines up with WriteSetting rows. In help mode it becomes "type の種類: value". The
        // value is copied unchanged when z_p.e3s_b reports true for the upper-cased type name
        // against FONT and CUSTOMPROPERTIES; otherwise it goes through upper_name_s like the type
        // name.
        WriteLine(
            (    1 == help ? "" : "4\t" )
            + upper_name_s(s1_si)
            + (    1 == help ? "の種類:" : "\t")
            + (
                z_p.e3s_b(z_p.upper_s(s1_si),"FONT", "CUSTOMPROPERTIES")
                ? s2_si : upper_name_s(s2_si)
              )
            + (    1 == help ? "" : "\t\t\t")
        );
    }
    // 設定行出力
    //    使い方   :例　WriteSetting("$","C","C",".","...");
    //                名前　種類　言語　右区切り　説明
    public void WriteSetting(string s1_si,string s2_si,string s3_si,string s4_si,string s5_si) {
        // Help mode builds one of four name shapes. A "$" first argument gives "〇" plus the name.
        // An empty first argument gives the name alone. Any other first argument gives the first
        // argument, ".", and the name. Unless the first argument is "$", "." or "=" follows,
        // depending on whether the fourth argument is ".", and then the type. A "#" fourth
        // argument adds "の種類". The description follows " ----- ".
        if (1 == help) {
            WriteLine(" "
                + ( "$" == s1_si ? "〇" + s2_si : ("" == s1_si ? "" : s1_si + ".") + s2_si + ("." == s4_si ? "." : "=") + s3_si )
                + ("#" == s4_si ? "の種類" : "")
                + " ----- "
                + s5_si
            );
        } else {
                // Tab mode writes no_s, class_s, name, type, marker and description as six
                // tab-separated columns. The first argument is not used here, which is why
                // Generate must assign no_s and class_s before each group.
                WriteLine(
                no_s
                    + "\t"
                    + class_s
                    + "\t"
                    + s2_si
                    + "\t"
                    + s3_si
                    + "\t"
                    + s4_si
                    + "\t"
                    + s5_si
                );
        }
    }
    /// <summary>
    /// WriteEntry writes a group heading row in tab mode and sets no_s for the rows after it. It
    /// writes straight to write_n.write_b rather than through WriteLine, so it adds no "&lt;br&gt;"
    /// prefix and a failed write does not reach rc_b.
    /// </summary>
    public static void WriteEntry(string s1_si,string s2_si,string s3_si) {
        // Heading rows exist only in tab form, so help mode returns before anything is written and
        // no_s is left unchanged.
        if (1 == help) return;
        // An empty first argument means the entry has no parent name. The length of the second
        // argument then decides between a level-1 and a level-2 heading.
        if( z_p.e2s_b(s1_si,"") ) {
            // Names shorter than three characters, such as C or X2, become level-1 rows. Longer
            // names, such as BORDER_SKIN, become level-2 rows. For example, WriteEntry("","C",d)
            // writes "1\tC\t\t\t\t" followed by d.
            if (  3 > z_p.length(s2_si)) {
                write_n.write_b("1"
                    + "\t"
                    + s2_si
                    + "\t"
                    + "\t"
                    + "\t"
                    + "\t"
                    + s3_si
                );
                // no_s is set after the heading, so the WriteSetting rows that follow a level-1
                // heading are written one level deeper, at level 2.
                no_s = "2";
            } else {
                // The row has six tab-separated columns like a WriteSetting row, with the name in
                // the second column, the third to fifth columns empty and the description last.
                write_n.write_b("2"
                    + "\t"
                    + s2_si
                    + "\t"
                    + "\t"
                    + "\t"
                    + "\t"
                    + s3_si
                );
                // A level-2 heading leaves no_s at 3, so its settings are written as nested rows.
                no_s = "3";
            }
        } else {
            // When a parent name is given, it goes into the second column and the entry name into
            // the third. For example, WriteEntry("C","BORDER_SKIN",d) writes
            // "2\tC\tBORDER_SKIN\t\t\t" followed by d.
            write_n.write_b("2"
                + "\t"
                + s1_si
                + "\t"
                + s2_si
                + "\t"
                + "\t"
                + "\t"
                + s3_si
            );
            // As with a long name, a heading that has a parent leaves no_s at 3 for the rows that
            // follow.
            no_s = "3";
        }
    }
    // ヘルプ出力1行
    public static void w_help_v(string s_si) {
        // Heading lines such as "〇T.名前---..." belong only to the help form. In tab mode the call
        // does nothing, so mixing w_help_v calls into a group never adds rows to the tab output.
        if (1 == help) {
            WriteLine(s_si); // ヘルプのみ
        }
    }
    // ソース専用の行
    public static void w_setting_v(string s_si) {
        // This is the mirror of w_help_v, but it tests for 0 rather than "not 1". A help value
        // other than 0 or 1 therefore writes neither helper's lines, while WriteSetting still
        // writes tab rows.
        if (0 == help) {
            WriteLine(s_si);
        }
    }
    // *******************
    // 共通出力
    public static void WriteLine(string s_si) {
        // Help mode prefixes "<br>" so that each line breaks when the output is shown as HTML.
        // When write_b returns false, rc_b is set to true, and Generate returns rc_b.
        if( !write_n.write_b((    1 == help ? "<br>" : "")+s_si) ) {
            rc_b = true;
        }
    }
    // 大文字出力
    public static string upper_name_s(string si) {
        // Converts a PascalCase name into upper snake form, for example IsXValueIndexed to
        // IS_X_VALUE_INDEXED. An underscore goes before each ASCII capital after the first
        // character, and each character is passed through z_p.upper_s. Input that is already upper
        // snake case gets an underscore before every letter, so CHART_TYPE would become
        // C_H_A_R_T__T_Y_P_E.
        string  r="";
        int  i = 0;
        // The loop advances i by 1 per character, or by 2 after the "3D" case, and stops once i
        // reaches z_p.length of the input. An empty name therefore returns an empty string.
        while (  z_p.length(si) >  i) {
            // Position 0 is never given an underscore, so Chart yields CHART and not _CHART. The
            // "3D" test is skipped there too, so a name starting with 3D gets an underscore
            // between the digit and the letter.
            if (  0 <  i) {
                // Without this case, Area3DStyle would become AREA3_D_STYLE, because '3' is not a
                // capital and the following 'D' is. Matching "3D" as a pair writes "_3D" and skips
                // both characters, giving AREA_3D_STYLE.
                if( z_p.e2s_b(z_p.substring3_s(si,i,2),"3D") ) {
                    r += "_3D";
                    i = i + 2;
                    continue;
                }
                // Only the ASCII range A to Z counts as a capital. Digits, lowercase letters and
                // characters outside that range are appended without an underscore.
                if( ('A' <= si[i] && 'Z' >= si[i]) ) {
                    r = r + '_';
                }
            }
            r = r + z_p.upper_s(si[i]+"");
            i = i + 1;
        }
        return r;
    }
    // 自クラス変数定義
    static string         class_s;                     // 種類
    /// <summary>
    /// class_s and no_s hold the second and first tab-mode columns for WriteSetting. Generate sets
    /// them before each group, and WriteEntry sets no_s after writing a heading. Levels in use are
    /// "1" for top-level rows, "2" for groups and "3" for nested objects.
    /// </summary>
    static string         no_s;                        // レベル
    /// <summary>
    /// Output mode shared by every method: 1 selects help text, and other values select tab rows.
    /// </summary>
    static int            help;                        // ヘルプ出力(1)
    /// <summary>
    /// The helper used for string comparison, length, substring and upper-casing in w_enum_v,
    /// WriteEntry and upper_name_s.
    /// </summary>
    static ii_z_l   z_p;                         // 共通処理
    /// <summary>
    /// The writer every line passes through. Its write_b result is checked only in WriteLine.
    /// </summary>
    static ii_write_l     write_n;                     // 出力先
    /// <summary>
    /// rc_b starts as true and is set to true again by WriteLine on a failed write. Being static,
    /// it keeps its value across instances and across Generate calls.
    /// </summary>
    static bool           rc_b               = true;   // リターンコード
}
