// The punch pages name their entity PunchRow: a punch of nom_ponchex.
global using PunchRow = JaltaNix.Data.Models.NomPonchex;
