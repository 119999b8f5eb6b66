using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#region

[assembly: AssemblyTitle("AutoUpdater")]
[assembly: AssemblyDescription("AutoUpdater is a tool that helps you update your Windows application")]

[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Team Weldenia")]
[assembly: AssemblyProduct("MelvoVik")]
[assembly: AssemblyCopyright("© Team Weldenia")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// COM に表示されない型に対して ComVisible が false に設定される場合は、
// 型の ComVisible 属性に true を設定します。
[assembly: ComVisible(false)]

// このプロジェクトが COM に公開される場合、次の GUID がタイプ ライブラリの ID になります。
[assembly: Guid("ba283033-da5e-47ba-b2c3-a6d8278a45d1")]

// アセンブリのバージョン情報は、次の 4 つの値で構成されています:
//
//      メジャー バージョン
//      マイナー バージョン 
//      ビルド番号
//      Revision
//
[assembly: AssemblyVersion("2.1.7597.2459")]
[assembly: AssemblyFileVersion("2.1.7597.2459")]

#endregion
