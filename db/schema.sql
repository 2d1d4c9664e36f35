-- Back end's database: the tables and stored procedures that src/DAL calls, written for MariaDB,
-- which stands in for SQL Server behind stubs/SqlServer. One run drops and re-creates them all:
--   mariadb backend < db/schema.sql
-- A procedure declares no arguments. The stand-in sets one session variable per parameter of the
-- call, with the parameter's own name, so a procedure reads @pkGameID where the DAL sends
-- @pkGameID; a parameter the caller leaves out reads NULL.

DELIMITER //

-- Back-office accounts (the table Controller calls Aspnet_Admin), with the one seeded account.
DROP TABLE IF EXISTS Aspnet_Admin //
CREATE TABLE Aspnet_Admin (
  pkAdminID INT AUTO_INCREMENT PRIMARY KEY,
  varUserName VARCHAR(50) NOT NULL DEFAULT '',
  varPassword VARCHAR(50) NOT NULL DEFAULT ''
) //
INSERT INTO Aspnet_Admin (varUserName, varPassword) VALUES ('admin', 'admin') //

DROP PROCEDURE IF EXISTS spValidateLogin //
CREATE PROCEDURE spValidateLogin()
BEGIN
  SELECT pkAdminID FROM Aspnet_Admin
  WHERE varUserName = @varUserName AND varPassword = @varPassword;
END //

-- Visitor requests.
DROP TABLE IF EXISTS tblRequest //
CREATE TABLE tblRequest (
  pkRequestID INT AUTO_INCREMENT PRIMARY KEY,
  varUserName VARCHAR(50) NOT NULL DEFAULT '',
  varUserEmail VARCHAR(50) NOT NULL DEFAULT '',
  varType VARCHAR(50) NOT NULL DEFAULT '',
  varTypeDetails VARCHAR(50) NOT NULL DEFAULT '',
  varTitle VARCHAR(50) NOT NULL DEFAULT ''
) //

DROP PROCEDURE IF EXISTS spAddRequest //
CREATE PROCEDURE spAddRequest()
BEGIN
  INSERT INTO tblRequest (varUserName, varUserEmail, varType, varTypeDetails, varTitle)
  VALUES (@varUserName, @varUserEmail, @varType, @varTypeDetails, @varTitle);
  SELECT LAST_INSERT_ID();
END //

-- Games and online games (src/DAL/Game.cs, OnlineGame.cs, default.cs): their tables, the
-- back-office procedures and the site's lists.

DROP TABLE IF EXISTS tblGame //
CREATE TABLE tblGame (
  pkGameID INT AUTO_INCREMENT PRIMARY KEY,
  varGameTitle VARCHAR(100) NOT NULL DEFAULT '',
  varMetaTitle VARCHAR(200) NOT NULL DEFAULT '',
  varMetaDescription VARCHAR(200) NOT NULL DEFAULT '',
  varMetaKeyWord VARCHAR(200) NOT NULL DEFAULT '',
  ReleaseDate DATETIME NOT NULL,
  varSystemRequirements TEXT NOT NULL DEFAULT '',
  varOverview TEXT NOT NULL DEFAULT '',
  varFeatures TEXT NOT NULL DEFAULT '',
  txtImage1 TEXT NOT NULL DEFAULT '',
  txtImage2 TEXT NOT NULL DEFAULT '',
  txtImage3 TEXT NOT NULL DEFAULT '',
  txtImage4 TEXT NOT NULL DEFAULT '',
  txtDownloadLink TEXT NULL,
  txtTrailerLink TEXT NOT NULL DEFAULT '',
  intDownloadsCounter INT NOT NULL DEFAULT 0,
  intViewsCounter INT NOT NULL DEFAULT 0
) //

-- @txtDownloadLink is left out when the link is empty: the game then has no link (NULL).
DROP PROCEDURE IF EXISTS spAddGame //
CREATE PROCEDURE spAddGame()
BEGIN
  INSERT INTO tblGame (varGameTitle, varMetaTitle, varMetaDescription, varMetaKeyWord, ReleaseDate,
    varSystemRequirements, varOverview, varFeatures, txtImage1, txtImage2, txtImage3, txtImage4,
    txtDownloadLink, txtTrailerLink)
  VALUES (@varGameTitle, @varMetaTitle, @varMetaDescription, @varMetaKeyWord, @ReleaseDate,
    @varSystemRequirements, @varOverview, @varFeatures, @txtImage1, @txtImage2, @txtImage3,
    @txtImage4, @txtDownloadLink, @txtTrailerLink);
  SELECT LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS spGetGameList //
CREATE PROCEDURE spGetGameList()
BEGIN
  SELECT * FROM tblGame ORDER BY pkGameID DESC;
END //

DROP PROCEDURE IF EXISTS spGetGameData //
CREATE PROCEDURE spGetGameData()
BEGIN
  SELECT * FROM tblGame WHERE pkGameID = @pkGameID;
END //

-- Run with ExecuteNonQuery; an omitted @txtDownloadLink keeps the stored link.
DROP PROCEDURE IF EXISTS spUpdateGame //
CREATE PROCEDURE spUpdateGame()
BEGIN
  UPDATE tblGame SET varGameTitle = @varGameTitle, varMetaTitle = @varMetaTitle,
    varMetaDescription = @varMetaDescription, varMetaKeyWord = @varMetaKeyWord,
    ReleaseDate = @ReleaseDate, varSystemRequirements = @varSystemRequirements,
    varOverview = @varOverview, varFeatures = @varFeatures, txtImage1 = @txtImage1,
    txtImage2 = @txtImage2, txtImage3 = @txtImage3, txtImage4 = @txtImage4,
    txtTrailerLink = @txtTrailerLink, txtDownloadLink = COALESCE(@txtDownloadLink, txtDownloadLink)
  WHERE pkGameID = @pkGameID;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedGames //
CREATE PROCEDURE spDeleteSelectedGames()
BEGIN
  DELETE FROM tblGame WHERE FIND_IN_SET(pkGameID, @varGameIDs);
END //

DROP PROCEDURE IF EXISTS spUpdateGameDownloadCounter //
CREATE PROCEDURE spUpdateGameDownloadCounter()
BEGIN
  UPDATE tblGame SET intDownloadsCounter = intDownloadsCounter + 1 WHERE pkGameID = @pkGameID;
  SELECT intDownloadsCounter FROM tblGame WHERE pkGameID = @pkGameID;
END //

DROP PROCEDURE IF EXISTS spUpdateGameViewsCounter //
CREATE PROCEDURE spUpdateGameViewsCounter()
BEGIN
  UPDATE tblGame SET intViewsCounter = intViewsCounter + 1 WHERE pkGameID = @pkGameID;
  SELECT intViewsCounter FROM tblGame WHERE pkGameID = @pkGameID;
END //

-- The site's game lists: 'TOP' in @varQUERY gives the ten newest games, any other value all of
-- them, newest first.
DROP PROCEDURE IF EXISTS spGetAllGames //
CREATE PROCEDURE spGetAllGames()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varQUERY = 'TOP', 10, 2147483647);
  SELECT * FROM tblGame ORDER BY pkGameID DESC LIMIT intRows;
END //

-- The default page's games, by the same rule.
DROP PROCEDURE IF EXISTS spGetDefaultPageGameView //
CREATE PROCEDURE spGetDefaultPageGameView()
BEGIN
  CALL spGetAllGames();
END //

-- @varSearchCriteria, left out when the search text is empty, keeps the games whose title holds
-- it; @varTYPE 'TOP' keeps the ten newest of those.
DROP PROCEDURE IF EXISTS spGameSearch //
CREATE PROCEDURE spGameSearch()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varTYPE = 'TOP', 10, 2147483647);
  DECLARE strSearch VARCHAR(150) DEFAULT @varSearchCriteria;
  SELECT * FROM tblGame
  WHERE strSearch IS NULL OR varGameTitle LIKE CONCAT('%', strSearch, '%')
  ORDER BY pkGameID DESC LIMIT intRows;
END //

DROP TABLE IF EXISTS tblOnlineGame //
CREATE TABLE tblOnlineGame (
  pkGameID INT AUTO_INCREMENT PRIMARY KEY,
  varTitle VARCHAR(200) NOT NULL DEFAULT '',
  varMetaTitle VARCHAR(200) NOT NULL DEFAULT '',
  varMetaDescription VARCHAR(200) NOT NULL DEFAULT '',
  varDescription VARCHAR(500) NOT NULL DEFAULT '',
  nvarCode VARCHAR(1000) NOT NULL DEFAULT '',
  nvarJSLibrary VARCHAR(1000) NOT NULL DEFAULT '',
  txtPosterImage TEXT NOT NULL DEFAULT '',
  intViewsCounter INT NOT NULL DEFAULT 0
) //

DROP PROCEDURE IF EXISTS spGetOnlineGameList //
CREATE PROCEDURE spGetOnlineGameList()
BEGIN
  SELECT * FROM tblOnlineGame ORDER BY pkGameID DESC;
END //

DROP PROCEDURE IF EXISTS spAddOnlineGame //
CREATE PROCEDURE spAddOnlineGame()
BEGIN
  INSERT INTO tblOnlineGame (varTitle, varMetaTitle, varMetaDescription, varDescription, nvarCode,
    nvarJSLibrary, txtPosterImage)
  VALUES (@varTitle, @varMetaTitle, @varMetaDescription, @varDescription, @nvarCode,
    @nvarJSLibrary, @txtPosterImage);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery: the caller gets the UPDATE's count. The texts come as nvarchar of
-- any length, so one longer than its column fails here.
DROP PROCEDURE IF EXISTS spUpdateOnlineGame //
CREATE PROCEDURE spUpdateOnlineGame()
BEGIN
  UPDATE tblOnlineGame SET varTitle = @varTitle, varMetaTitle = @varMetaTitle,
    varMetaDescription = @varMetaDescription, varDescription = @varDescription,
    nvarCode = @nvarCode, nvarJSLibrary = @nvarJSLibrary, txtPosterImage = @txtPosterImage
  WHERE pkGameID = @pkGameID;
END //

DROP PROCEDURE IF EXISTS spGetOnlineGameData //
CREATE PROCEDURE spGetOnlineGameData()
BEGIN
  SELECT * FROM tblOnlineGame WHERE pkGameID = @pkGameID;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedOnlineGame //
CREATE PROCEDURE spDeleteSelectedOnlineGame()
BEGIN
  DELETE FROM tblOnlineGame WHERE FIND_IN_SET(pkGameID, @varOnlineGameIDs);
END //

DROP PROCEDURE IF EXISTS spUpdateOnlineGameViewsCounter //
CREATE PROCEDURE spUpdateOnlineGameViewsCounter()
BEGIN
  UPDATE tblOnlineGame SET intViewsCounter = intViewsCounter + 1 WHERE pkGameID = @pkGameID;
  SELECT intViewsCounter FROM tblOnlineGame WHERE pkGameID = @pkGameID;
END //

-- 'TOP' in @varQUERY gives the ten newest online games, any other value all of them.
DROP PROCEDURE IF EXISTS spGetAllOnlineGames //
CREATE PROCEDURE spGetAllOnlineGames()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varQUERY = 'TOP', 10, 2147483647);
  SELECT * FROM tblOnlineGame ORDER BY pkGameID DESC LIMIT intRows;
END //

-- @varSearchCriteria, when set, keeps the online games whose title holds it; @varTYPE 'TOP'
-- keeps the ten newest of those.
DROP PROCEDURE IF EXISTS spOnlineGameSearch //
CREATE PROCEDURE spOnlineGameSearch()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varTYPE = 'TOP', 10, 2147483647);
  DECLARE strSearch VARCHAR(150) DEFAULT @varSearchCriteria;
  SELECT * FROM tblOnlineGame
  WHERE strSearch IS NULL OR varTitle LIKE CONCAT('%', strSearch, '%')
  ORDER BY pkGameID DESC LIMIT intRows;
END //

-- Movies (src/DAL/Movies.cs), songs (albums) and song posts (src/DAL/Songs.cs): the tables and
-- the procedures those two files call.

-- Movies. The key-word column keeps the DAL's spelling, varMoiveMetaKeyWord.
DROP TABLE IF EXISTS tblMovies //
CREATE TABLE tblMovies (
  pkMovieID INT AUTO_INCREMENT PRIMARY KEY,
  varMovieCategory VARCHAR(50) NOT NULL DEFAULT '',
  varMovieName VARCHAR(256) NOT NULL DEFAULT '',
  varMovieMetaTitle VARCHAR(256) NOT NULL DEFAULT '',
  varMovieMetaDescription VARCHAR(256) NOT NULL DEFAULT '',
  varMoiveMetaKeyWord VARCHAR(256) NOT NULL DEFAULT '',
  varMovieProducer VARCHAR(256) NOT NULL DEFAULT '',
  varMovieDirector VARCHAR(256) NOT NULL DEFAULT '',
  varMovieCast VARCHAR(256) NOT NULL DEFAULT '',
  varMovieLanguage VARCHAR(256) NOT NULL DEFAULT '',
  varMovieRating VARCHAR(256) NOT NULL DEFAULT '',
  dteReleaseDate DATETIME NULL,
  varMovieQuality VARCHAR(50) NOT NULL DEFAULT '',
  varMovieGene VARCHAR(256) NOT NULL DEFAULT '',
  txtPosterImage TEXT NOT NULL DEFAULT '',
  txtImage1 TEXT NOT NULL DEFAULT '',
  txtImage2 TEXT NOT NULL DEFAULT '',
  txtImage3 TEXT NOT NULL DEFAULT '',
  txtImage4 TEXT NOT NULL DEFAULT '',
  nvarDetails TEXT NOT NULL DEFAULT '',
  txtDownloadLink TEXT NOT NULL DEFAULT '',
  txtTrailerEmbedLink TEXT NOT NULL DEFAULT '',
  intDownloadCounter INT NOT NULL DEFAULT 0,
  intViewsCounter INT NOT NULL DEFAULT 0
) //

DROP PROCEDURE IF EXISTS spAddMovies //
CREATE PROCEDURE spAddMovies()
BEGIN
  INSERT INTO tblMovies (varMovieCategory, varMovieName, varMovieMetaTitle,
    varMovieMetaDescription, varMoiveMetaKeyWord, varMovieProducer, varMovieDirector,
    varMovieCast, varMovieLanguage, varMovieRating, dteReleaseDate, varMovieQuality, varMovieGene,
    txtPosterImage, txtImage1, txtImage2, txtImage3, txtImage4, nvarDetails, txtDownloadLink,
    txtTrailerEmbedLink)
  VALUES (@varMovieCategory, @varMovieName, @varMovieMetaTitle, @varMovieMetaDescription,
    @varMoiveMetaKeyWord, @varMovieProducer, @varMovieDirector, @varMovieCast, @varMovieLanguage,
    @varMovieRating, @dteReleaseDate, @varMovieQuality, @varMovieGene, @txtPosterImage, @txtImage1,
    @txtImage2, @txtImage3, @txtImage4, @nvarDetails, COALESCE(@txtDownloadLink, ''),
    @txtTrailerEmbedLink);
  SELECT LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS spGetMovieList //
CREATE PROCEDURE spGetMovieList()
BEGIN
  SELECT * FROM tblMovies ORDER BY pkMovieID DESC;
END //

DROP PROCEDURE IF EXISTS spGetMovieData //
CREATE PROCEDURE spGetMovieData()
BEGIN
  SELECT * FROM tblMovies WHERE pkMovieID = @pkMovieID;
END //

-- Run with ExecuteScalar: selects the rows updated. An omitted @txtDownloadLink keeps the link.
DROP PROCEDURE IF EXISTS spUpdateMovies //
CREATE PROCEDURE spUpdateMovies()
BEGIN
  UPDATE tblMovies SET varMovieCategory = @varMovieCategory, varMovieName = @varMovieName,
    varMovieMetaTitle = @varMovieMetaTitle, varMovieMetaDescription = @varMovieMetaDescription,
    varMoiveMetaKeyWord = @varMoiveMetaKeyWord, varMovieProducer = @varMovieProducer,
    varMovieDirector = @varMovieDirector, varMovieCast = @varMovieCast,
    varMovieLanguage = @varMovieLanguage, varMovieRating = @varMovieRating,
    dteReleaseDate = @dteReleaseDate, varMovieQuality = @varMovieQuality,
    varMovieGene = @varMovieGene, txtPosterImage = @txtPosterImage, txtImage1 = @txtImage1,
    txtImage2 = @txtImage2, txtImage3 = @txtImage3, txtImage4 = @txtImage4,
    nvarDetails = @nvarDetails, txtTrailerEmbedLink = @txtTrailerEmbedLink,
    txtDownloadLink = COALESCE(@txtDownloadLink, txtDownloadLink)
  WHERE pkMovieID = @pkMovieID;
  SELECT ROW_COUNT();
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedMovies //
CREATE PROCEDURE spDeleteSelectedMovies()
BEGIN
  DELETE FROM tblMovies WHERE FIND_IN_SET(pkMovieID, @varMovieIDs);
END //

-- The site's movie lists: @Categroy, when set, keeps one category; @varSearchCriteria, when set,
-- keeps movies whose name holds it; @varTYPE 'TOP' gives the ten newest, any other value all.
DROP PROCEDURE IF EXISTS spGetAllMovies //
CREATE PROCEDURE spGetAllMovies()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varTYPE = 'TOP', 10, 2147483647);
  SELECT * FROM tblMovies
  WHERE (@Categroy IS NULL OR varMovieCategory = @Categroy)
    AND (@varSearchCriteria IS NULL OR varMovieName LIKE CONCAT('%', @varSearchCriteria, '%'))
  ORDER BY pkMovieID DESC
  LIMIT intRows;
END //

DROP PROCEDURE IF EXISTS spUpdateMovieViews //
CREATE PROCEDURE spUpdateMovieViews()
BEGIN
  UPDATE tblMovies SET intViewsCounter = intViewsCounter + 1 WHERE pkMovieID = @pkMovieID;
  SELECT intViewsCounter FROM tblMovies WHERE pkMovieID = @pkMovieID;
END //

DROP PROCEDURE IF EXISTS spUpdateMovieDownloadCounter //
CREATE PROCEDURE spUpdateMovieDownloadCounter()
BEGIN
  UPDATE tblMovies SET intDownloadCounter = intDownloadCounter + 1 WHERE pkMovieID = @pkMovieID;
  SELECT intDownloadCounter FROM tblMovies WHERE pkMovieID = @pkMovieID;
END //

-- Songs: one row per album, with its category, title and album name.
DROP TABLE IF EXISTS tblSongs //
CREATE TABLE tblSongs (
  pkSongID INT AUTO_INCREMENT PRIMARY KEY,
  varSongCategory VARCHAR(50) NOT NULL DEFAULT '',
  varSongTitle VARCHAR(200) NOT NULL DEFAULT '',
  varSongMetaTitle VARCHAR(200) NOT NULL DEFAULT '',
  varMetaKeyWords VARCHAR(200) NOT NULL DEFAULT '',
  varMetaDescription VARCHAR(200) NOT NULL DEFAULT '',
  varMusicDirector VARCHAR(100) NOT NULL DEFAULT '',
  varMusicLyricist VARCHAR(100) NOT NULL DEFAULT '',
  varSinger VARCHAR(100) NOT NULL DEFAULT '',
  txtOnlinePlayLink320 TEXT NOT NULL DEFAULT '',
  txtOnlinePlayLink120 TEXT NOT NULL DEFAULT '',
  txtSongPosterImage TEXT NOT NULL DEFAULT '',
  dteSongReleaseDate DATETIME NULL,
  varAlbumName VARCHAR(100) NOT NULL DEFAULT ''
) //

DROP PROCEDURE IF EXISTS spAddSongs //
CREATE PROCEDURE spAddSongs()
BEGIN
  INSERT INTO tblSongs (varSongCategory, varSongTitle, varSongMetaTitle, varMetaKeyWords,
    varMetaDescription, varMusicDirector, varMusicLyricist, varSinger, txtOnlinePlayLink320,
    txtOnlinePlayLink120, txtSongPosterImage, dteSongReleaseDate, varAlbumName)
  VALUES (@varSongCategory, @varSongTitle, @varSongMetaTitle, @varMetaKeyWords,
    @varMetaDescription, @varMusicDirector, @varMusicLyricist, @varSinger, @txtOnlinePlayLink320,
    @txtOnlinePlayLink120, @txtSongPosterImage, @dteSongReleaseDate, @varAlbumName);
  SELECT LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS spGetSongsList //
CREATE PROCEDURE spGetSongsList()
BEGIN
  SELECT * FROM tblSongs ORDER BY pkSongID DESC;
END //

-- The albums a song post can belong to.
DROP PROCEDURE IF EXISTS spGetAlbumList //
CREATE PROCEDURE spGetAlbumList()
BEGIN
  SELECT pkSongID, varAlbumName FROM tblSongs ORDER BY pkSongID DESC;
END //

DROP PROCEDURE IF EXISTS spGetSongsData //
CREATE PROCEDURE spGetSongsData()
BEGIN
  SELECT * FROM tblSongs WHERE pkSongID = @pkSongID;
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateSongs //
CREATE PROCEDURE spUpdateSongs()
BEGIN
  UPDATE tblSongs SET varSongCategory = @varSongCategory, varSongTitle = @varSongTitle,
    varSongMetaTitle = @varSongMetaTitle, varMetaKeyWords = @varMetaKeyWords,
    varMetaDescription = @varMetaDescription, varMusicDirector = @varMusicDirector,
    varMusicLyricist = @varMusicLyricist, varSinger = @varSinger,
    txtOnlinePlayLink320 = @txtOnlinePlayLink320, txtOnlinePlayLink120 = @txtOnlinePlayLink120,
    txtSongPosterImage = @txtSongPosterImage, dteSongReleaseDate = @dteSongReleaseDate,
    varAlbumName = @varAlbumName
  WHERE pkSongID = @pkSongID;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedSongs //
CREATE PROCEDURE spDeleteSelectedSongs()
BEGIN
  DELETE FROM tblSongs WHERE FIND_IN_SET(pkSongID, @varSongIDs);
END //

-- The site's song lists: @Categroy, when set, keeps one category; @varSearchCriteria, when set,
-- keeps songs whose title or album name holds it; @varTYPE 'TOP' gives the ten newest, any other
-- value all.
DROP PROCEDURE IF EXISTS spGetAllSongs //
CREATE PROCEDURE spGetAllSongs()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varTYPE = 'TOP', 10, 2147483647);
  SELECT * FROM tblSongs
  WHERE (@Categroy IS NULL OR varSongCategory = @Categroy)
    AND (@varSearchCriteria IS NULL OR varSongTitle LIKE CONCAT('%', @varSearchCriteria, '%')
      OR varAlbumName LIKE CONCAT('%', @varSearchCriteria, '%'))
  ORDER BY pkSongID DESC
  LIMIT intRows;
END //

-- Song posts: one song of an album; fkAID is the pkSongID of the album named @varAlbumName (the
-- newest such album, 0 when there is none).
DROP TABLE IF EXISTS tblSongsPost //
CREATE TABLE tblSongsPost (
  pkSID INT AUTO_INCREMENT PRIMARY KEY,
  fkAID INT NOT NULL DEFAULT 0,
  varSongName VARCHAR(100) NOT NULL DEFAULT '',
  txtOnlinePlayLink320 TEXT NOT NULL DEFAULT '',
  txtOnlinePlayLink120 TEXT NOT NULL DEFAULT ''
) //

DROP PROCEDURE IF EXISTS spAddSongsPost //
CREATE PROCEDURE spAddSongsPost()
BEGIN
  INSERT INTO tblSongsPost (fkAID, varSongName, txtOnlinePlayLink320, txtOnlinePlayLink120)
  VALUES (COALESCE((SELECT MAX(pkSongID) FROM tblSongs WHERE varAlbumName = @varAlbumName), 0),
    @varSongName, @txtOnlinePlayLink320, @txtOnlinePlayLink120);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateSongsPost //
CREATE PROCEDURE spUpdateSongsPost()
BEGIN
  UPDATE tblSongsPost SET varSongName = @varSongName,
    txtOnlinePlayLink320 = @txtOnlinePlayLink320, txtOnlinePlayLink120 = @txtOnlinePlayLink120,
    fkAID = COALESCE((SELECT MAX(pkSongID) FROM tblSongs WHERE varAlbumName = @varAlbumName), 0)
  WHERE pkSID = @pkSID;
END //

DROP PROCEDURE IF EXISTS spGetSongsPostData //
CREATE PROCEDURE spGetSongsPostData()
BEGIN
  SELECT p.*, s.varAlbumName FROM tblSongsPost p LEFT JOIN tblSongs s ON s.pkSongID = p.fkAID
  WHERE p.pkSID = @pkSID;
END //

DROP PROCEDURE IF EXISTS spGetSongsPostList //
CREATE PROCEDURE spGetSongsPostList()
BEGIN
  SELECT p.*, s.varAlbumName FROM tblSongsPost p LEFT JOIN tblSongs s ON s.pkSongID = p.fkAID
  WHERE p.fkAID = @fkAID
  ORDER BY p.pkSID DESC;
END //

-- Dramas (src/DAL/Dramas.cs): drama channels, the dramas in each channel and their episodes, with
-- the back-office and page procedures the Dramas data object calls.

DROP TABLE IF EXISTS tblDramaChannel //
CREATE TABLE tblDramaChannel (
  pkDramaChannelID INT AUTO_INCREMENT PRIMARY KEY,
  varChannelName VARCHAR(50) NOT NULL DEFAULT '',
  txtChannelLogo TEXT NOT NULL DEFAULT ''
) //

DROP TABLE IF EXISTS tblDrama //
CREATE TABLE tblDrama (
  pkDramaID INT AUTO_INCREMENT PRIMARY KEY,
  fkDramaChannelID INT NOT NULL DEFAULT 0,
  varDramaName VARCHAR(256) NOT NULL DEFAULT '',
  varDramaMetaTitle TEXT NOT NULL DEFAULT '',
  varDramaMetaDescription TEXT NOT NULL DEFAULT '',
  varDramaMetaKeyWord TEXT NOT NULL DEFAULT '',
  nvarDescription TEXT NOT NULL DEFAULT '',
  txtDramaImage TEXT NOT NULL DEFAULT '',
  intViewsCounter INT NOT NULL DEFAULT 0,
  dteReleaseDate DATETIME NULL
) //

DROP TABLE IF EXISTS tblDramaEpisode //
CREATE TABLE tblDramaEpisode (
  pkDramaEpisodeID INT AUTO_INCREMENT PRIMARY KEY,
  fkDramaID INT NOT NULL DEFAULT 0,
  fkDramaChannelID INT NOT NULL DEFAULT 0,
  varEpisodeNumber VARCHAR(255) NOT NULL DEFAULT '',
  txtEpisodeEmbedLink TEXT NOT NULL DEFAULT '',
  varEpisodeMetaTitle TEXT NOT NULL DEFAULT '',
  dteEpisodeDate DATETIME NULL
) //

-- Channels.
DROP PROCEDURE IF EXISTS spAddDramaChannel //
CREATE PROCEDURE spAddDramaChannel()
BEGIN
  INSERT INTO tblDramaChannel (varChannelName, txtChannelLogo)
  VALUES (@varChannelName, @txtChannelLogo);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateDramaChannel //
CREATE PROCEDURE spUpdateDramaChannel()
BEGIN
  UPDATE tblDramaChannel SET varChannelName = @varChannelName, txtChannelLogo = @txtChannelLogo
  WHERE pkDramaChannelID = @pkDramaChannelID;
END //

-- Both GetChannelList and GetDramaChannelList call this one.
DROP PROCEDURE IF EXISTS spGetDramaChannelList //
CREATE PROCEDURE spGetDramaChannelList()
BEGIN
  SELECT * FROM tblDramaChannel ORDER BY pkDramaChannelID DESC;
END //

DROP PROCEDURE IF EXISTS spGetDramaChannelData //
CREATE PROCEDURE spGetDramaChannelData()
BEGIN
  SELECT * FROM tblDramaChannel WHERE pkDramaChannelID = @pkDramaChannelID;
END //

-- Dramas, each shown with its channel's name.
DROP PROCEDURE IF EXISTS spAddDrama //
CREATE PROCEDURE spAddDrama()
BEGIN
  INSERT INTO tblDrama (fkDramaChannelID, varDramaName, varDramaMetaTitle, varDramaMetaDescription,
    varDramaMetaKeyWord, nvarDescription, txtDramaImage, dteReleaseDate)
  VALUES (@fkDramaChannelID, @varDramaName, @varDramaMetaTitle, @varDramaMetaDescription,
    @varDramaMetaKeyWord, @nvarDescription, @txtDramaImage, @dteReleaseDate);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateDrama //
CREATE PROCEDURE spUpdateDrama()
BEGIN
  UPDATE tblDrama SET fkDramaChannelID = @fkDramaChannelID, varDramaName = @varDramaName,
    varDramaMetaTitle = @varDramaMetaTitle, varDramaMetaDescription = @varDramaMetaDescription,
    varDramaMetaKeyWord = @varDramaMetaKeyWord, nvarDescription = @nvarDescription,
    txtDramaImage = @txtDramaImage, dteReleaseDate = @dteReleaseDate
  WHERE pkDramaID = @pkDramaID;
END //

DROP PROCEDURE IF EXISTS spGetDramaList //
CREATE PROCEDURE spGetDramaList()
BEGIN
  SELECT d.*, COALESCE(c.varChannelName, '') AS varChannelName
  FROM tblDrama d LEFT JOIN tblDramaChannel c ON c.pkDramaChannelID = d.fkDramaChannelID
  ORDER BY d.pkDramaID DESC;
END //

DROP PROCEDURE IF EXISTS spGetDramaData //
CREATE PROCEDURE spGetDramaData()
BEGIN
  SELECT d.*, COALESCE(c.varChannelName, '') AS varChannelName
  FROM tblDrama d LEFT JOIN tblDramaChannel c ON c.pkDramaChannelID = d.fkDramaChannelID
  WHERE d.pkDramaID = @pkDramaID;
END //

-- Episodes, each shown with its drama's name.
DROP PROCEDURE IF EXISTS spAddDramaEpisode //
CREATE PROCEDURE spAddDramaEpisode()
BEGIN
  INSERT INTO tblDramaEpisode (fkDramaID, fkDramaChannelID, varEpisodeNumber, txtEpisodeEmbedLink,
    varEpisodeMetaTitle, dteEpisodeDate)
  VALUES (@fkDramaID, @fkDramaChannelID, @varEpisodeNumber, @txtEpisodeEmbedLink,
    @varEpisodeMetaTitle, @dteEpisodeDate);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateDramaEpisode //
CREATE PROCEDURE spUpdateDramaEpisode()
BEGIN
  UPDATE tblDramaEpisode SET fkDramaID = @fkDramaID, fkDramaChannelID = @fkDramaChannelID,
    varEpisodeNumber = @varEpisodeNumber, txtEpisodeEmbedLink = @txtEpisodeEmbedLink,
    varEpisodeMetaTitle = @varEpisodeMetaTitle, dteEpisodeDate = @dteEpisodeDate
  WHERE pkDramaEpisodeID = @pkDramaEpisodeID;
END //

DROP PROCEDURE IF EXISTS spGetDramaEpisodeData //
CREATE PROCEDURE spGetDramaEpisodeData()
BEGIN
  SELECT e.*, COALESCE(d.varDramaName, '') AS varDramaName
  FROM tblDramaEpisode e LEFT JOIN tblDrama d ON d.pkDramaID = e.fkDramaID
  WHERE e.pkDramaEpisodeID = @pkDramaEpisodeID;
END //

-- The back-office grid of every episode that DeleteSelectedDramaEpisodes picks from.
DROP PROCEDURE IF EXISTS spGetDramaDataList //
CREATE PROCEDURE spGetDramaDataList()
BEGIN
  SELECT e.*, COALESCE(d.varDramaName, '') AS varDramaName
  FROM tblDramaEpisode e LEFT JOIN tblDrama d ON d.pkDramaID = e.fkDramaID
  ORDER BY e.pkDramaEpisodeID DESC;
END //

-- The DAL sends the episode ids as @varMovieIDs.
DROP PROCEDURE IF EXISTS spDeleteSelectedDramaEpisode //
CREATE PROCEDURE spDeleteSelectedDramaEpisode()
BEGIN
  DELETE FROM tblDramaEpisode WHERE FIND_IN_SET(pkDramaEpisodeID, @varMovieIDs);
END //

-- The site's drama lists: 'TOP' gives the ten newest, any other @varTYPE all, newest first;
-- @varSearchCriteria, when set, keeps the dramas whose name contains it. It is copied into a local
-- variable, which takes the table's collation whatever the session's is.
DROP PROCEDURE IF EXISTS spGetAllDramas //
CREATE PROCEDURE spGetAllDramas()
BEGIN
  DECLARE intRows INT DEFAULT 2147483647;
  DECLARE strSearch VARCHAR(255) DEFAULT @varSearchCriteria;
  IF @varTYPE = 'TOP' THEN
    SET intRows = 10;
  END IF;
  SELECT d.*, COALESCE(c.varChannelName, '') AS varChannelName
  FROM tblDrama d LEFT JOIN tblDramaChannel c ON c.pkDramaChannelID = d.fkDramaChannelID
  WHERE strSearch IS NULL OR d.varDramaName LIKE CONCAT('%', strSearch, '%')
  ORDER BY d.pkDramaID DESC
  LIMIT intRows;
END //

-- The dramas of channel @fkChannelID, by the same rules.
DROP PROCEDURE IF EXISTS spGetDramaChannel //
CREATE PROCEDURE spGetDramaChannel()
BEGIN
  DECLARE intRows INT DEFAULT 2147483647;
  DECLARE strSearch VARCHAR(255) DEFAULT @varSearchCriteria;
  IF @varTYPE = 'TOP' THEN
    SET intRows = 10;
  END IF;
  SELECT d.*, COALESCE(c.varChannelName, '') AS varChannelName
  FROM tblDrama d LEFT JOIN tblDramaChannel c ON c.pkDramaChannelID = d.fkDramaChannelID
  WHERE d.fkDramaChannelID = @fkChannelID
    AND (strSearch IS NULL OR d.varDramaName LIKE CONCAT('%', strSearch, '%'))
  ORDER BY d.pkDramaID DESC
  LIMIT intRows;
END //

-- Cartoons and their episodes (src/DAL/cartoon.cs): the two tables and every procedure it calls.
--

DROP TABLE IF EXISTS tblCartoonEpisode //
DROP TABLE IF EXISTS tblCartoon //
CREATE TABLE tblCartoon (
  pkCartoonID INT AUTO_INCREMENT PRIMARY KEY,
  varCartoonName VARCHAR(50) NOT NULL DEFAULT '',
  varMetaTitle TEXT NOT NULL DEFAULT '',
  varMetaDescription TEXT NOT NULL DEFAULT '',
  varMetaKeyWord TEXT NOT NULL DEFAULT '',
  txtPosterImage TEXT NOT NULL DEFAULT '',
  nvarDescription TEXT NOT NULL DEFAULT '',
  intViewsCounter INT NOT NULL DEFAULT 0
) //

CREATE TABLE tblCartoonEpisode (
  pkEpisodeID INT AUTO_INCREMENT PRIMARY KEY,
  fkCartoonID INT NOT NULL DEFAULT 0,
  varEpisodeTitle TEXT NOT NULL DEFAULT '',
  varEpisodeNumber VARCHAR(255) NOT NULL DEFAULT '',
  varEpisodeMetaTitle TEXT NOT NULL DEFAULT '',
  varEpisodeMetaDescription TEXT NOT NULL DEFAULT '',
  varEpisodeMetaKeyWord TEXT NOT NULL DEFAULT '',
  dteEpisodeDate DATETIME NULL,
  txtEpisodeLink TEXT NOT NULL DEFAULT '',
  nvarDetails TEXT NOT NULL DEFAULT '',
  KEY (fkCartoonID)
) //

DROP PROCEDURE IF EXISTS spAddCartoon //
CREATE PROCEDURE spAddCartoon()
BEGIN
  INSERT INTO tblCartoon (varCartoonName, varMetaTitle, varMetaDescription, varMetaKeyWord,
    txtPosterImage, nvarDescription)
  VALUES (@varCartoonName, @varMetaTitle, @varMetaDescription, @varMetaKeyWord, @txtPosterImage,
    @nvarDescription);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateCartoon //
CREATE PROCEDURE spUpdateCartoon()
BEGIN
  UPDATE tblCartoon SET varCartoonName = @varCartoonName, varMetaTitle = @varMetaTitle,
    varMetaDescription = @varMetaDescription, varMetaKeyWord = @varMetaKeyWord,
    txtPosterImage = @txtPosterImage, nvarDescription = @nvarDescription
  WHERE pkCartoonID = @pkCartoonID;
END //

DROP PROCEDURE IF EXISTS spGetCartoonList //
CREATE PROCEDURE spGetCartoonList()
BEGIN
  SELECT * FROM tblCartoon ORDER BY pkCartoonID DESC;
END //

DROP PROCEDURE IF EXISTS spGetCartoonData //
CREATE PROCEDURE spGetCartoonData()
BEGIN
  SELECT * FROM tblCartoon WHERE pkCartoonID = @pkCartoonID;
END //

DROP PROCEDURE IF EXISTS spUpdateCartoonViewsCounter //
CREATE PROCEDURE spUpdateCartoonViewsCounter()
BEGIN
  UPDATE tblCartoon SET intViewsCounter = intViewsCounter + 1 WHERE pkCartoonID = @pkCartoonID;
  SELECT intViewsCounter FROM tblCartoon WHERE pkCartoonID = @pkCartoonID;
END //

-- The public pages' list: 'TOP' in @varTYPE gives the ten newest cartoons, any other value all
-- of them; @varSearchCriteria, when set, keeps those whose name contains it. @Categroy is taken
-- and filters nothing: cartoons have no category.
DROP PROCEDURE IF EXISTS spGetAllCartoons //
CREATE PROCEDURE spGetAllCartoons()
BEGIN
  DECLARE intRows INT DEFAULT IF(@varTYPE = 'TOP', 10, 2147483647);
  SELECT * FROM tblCartoon
  WHERE @varSearchCriteria IS NULL OR varCartoonName LIKE CONCAT('%', @varSearchCriteria, '%')
  ORDER BY pkCartoonID DESC LIMIT intRows;
END //

DROP PROCEDURE IF EXISTS spAddCartoonEpisode //
CREATE PROCEDURE spAddCartoonEpisode()
BEGIN
  INSERT INTO tblCartoonEpisode (fkCartoonID, varEpisodeTitle, varEpisodeNumber,
    varEpisodeMetaTitle, varEpisodeMetaDescription, varEpisodeMetaKeyWord, dteEpisodeDate,
    txtEpisodeLink, nvarDetails)
  VALUES (@fkCartoonID, @varEpisodeTitle, @varEpisodeNumber, @varEpisodeMetaTitle,
    @varEpisodeMetaDescription, @varEpisodeMetaKeyWord, @dteEpisodeDate, @txtEpisodeLink,
    @nvarDetails);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteScalar: selects the rows updated.
DROP PROCEDURE IF EXISTS spUpdateCartoonEpisode //
CREATE PROCEDURE spUpdateCartoonEpisode()
BEGIN
  UPDATE tblCartoonEpisode SET fkCartoonID = @fkCartoonID, varEpisodeTitle = @varEpisodeTitle,
    varEpisodeNumber = @varEpisodeNumber, varEpisodeMetaTitle = @varEpisodeMetaTitle,
    varEpisodeMetaDescription = @varEpisodeMetaDescription,
    varEpisodeMetaKeyWord = @varEpisodeMetaKeyWord, dteEpisodeDate = @dteEpisodeDate,
    txtEpisodeLink = @txtEpisodeLink, nvarDetails = @nvarDetails
  WHERE pkEpisodeID = @pkEpisodeID;
  SELECT ROW_COUNT();
END //

-- The back-office grid: every episode with its cartoon's name, newest first.
DROP PROCEDURE IF EXISTS spGetCartoonDataList //
CREATE PROCEDURE spGetCartoonDataList()
BEGIN
  SELECT e.*, COALESCE(c.varCartoonName, '') AS varCartoonName
  FROM tblCartoonEpisode e LEFT JOIN tblCartoon c ON c.pkCartoonID = e.fkCartoonID
  ORDER BY e.pkEpisodeID DESC;
END //

DROP PROCEDURE IF EXISTS spGetCartoonEpisodeData //
CREATE PROCEDURE spGetCartoonEpisodeData()
BEGIN
  SELECT e.*, COALESCE(c.varCartoonName, '') AS varCartoonName
  FROM tblCartoonEpisode e LEFT JOIN tblCartoon c ON c.pkCartoonID = e.fkCartoonID
  WHERE e.pkEpisodeID = @pkEpisodeID;
END //

-- The episodes of cartoon @fkCartoonID, newest first.
DROP PROCEDURE IF EXISTS spGetCartoonEpisodeDataPreview //
CREATE PROCEDURE spGetCartoonEpisodeDataPreview()
BEGIN
  SELECT e.*, c.varCartoonName
  FROM tblCartoonEpisode e JOIN tblCartoon c ON c.pkCartoonID = e.fkCartoonID
  WHERE e.fkCartoonID = @fkCartoonID
  ORDER BY e.pkEpisodeID DESC;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedCartoonEpisodes //
CREATE PROCEDURE spDeleteSelectedCartoonEpisodes()
BEGIN
  DELETE FROM tblCartoonEpisode WHERE FIND_IN_SET(pkEpisodeID, @varEpisodeIDs);
END //

-- Upcoming releases (src/DAL/UpComing.cs) and the main slider (src/DAL/Slider.cs): both keep
-- UpcomingInfo records.

DROP TABLE IF EXISTS tblUpComing //
CREATE TABLE tblUpComing (
  pkUpComingID INT AUTO_INCREMENT PRIMARY KEY,
  varName VARCHAR(50) NOT NULL DEFAULT '',
  dteReleaseDate DATETIME NULL,
  txtImage TEXT NOT NULL DEFAULT ''
) //

DROP PROCEDURE IF EXISTS spGetUpComingList //
CREATE PROCEDURE spGetUpComingList()
BEGIN
  SELECT * FROM tblUpComing ORDER BY pkUpComingID DESC;
END //

DROP PROCEDURE IF EXISTS spAddUpComing //
CREATE PROCEDURE spAddUpComing()
BEGIN
  INSERT INTO tblUpComing (varName, dteReleaseDate, txtImage)
  VALUES (@varName, @dteReleaseDate, @txtImage);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateUpComing //
CREATE PROCEDURE spUpdateUpComing()
BEGIN
  UPDATE tblUpComing SET varName = @varName, dteReleaseDate = @dteReleaseDate, txtImage = @txtImage
  WHERE pkUpComingID = @pkUpComingID;
END //

DROP PROCEDURE IF EXISTS spGetUpComingData //
CREATE PROCEDURE spGetUpComingData()
BEGIN
  SELECT * FROM tblUpComing WHERE pkUpComingID = @pkUpComingID;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedUpComings //
CREATE PROCEDURE spDeleteSelectedUpComings()
BEGIN
  DELETE FROM tblUpComing WHERE FIND_IN_SET(pkUpComingID, @varUpComingIDs);
END //

-- The image of the newest upcoming entry named @varType; no row when there is none.
DROP PROCEDURE IF EXISTS spGetUpComingImages //
CREATE PROCEDURE spGetUpComingImages()
BEGIN
  SELECT txtImage FROM tblUpComing WHERE varName = @varType
  ORDER BY pkUpComingID DESC LIMIT 1;
END //

DROP TABLE IF EXISTS tblSlider //
CREATE TABLE tblSlider (
  pkID INT AUTO_INCREMENT PRIMARY KEY,
  varName VARCHAR(50) NOT NULL DEFAULT '',
  txtImage TEXT NOT NULL DEFAULT ''
) //

-- @varQUERY 'TOP' gives the ten newest entries, any other value all of them.
DROP PROCEDURE IF EXISTS spGetSliderPreview //
CREATE PROCEDURE spGetSliderPreview()
BEGIN
  IF @varQUERY = 'TOP' THEN
    SELECT * FROM tblSlider ORDER BY pkID DESC LIMIT 10;
  ELSE
    SELECT * FROM tblSlider ORDER BY pkID DESC;
  END IF;
END //

DROP PROCEDURE IF EXISTS spGetSliderMainlist //
CREATE PROCEDURE spGetSliderMainlist()
BEGIN
  SELECT * FROM tblSlider ORDER BY pkID DESC;
END //

DROP PROCEDURE IF EXISTS spAddSlider //
CREATE PROCEDURE spAddSlider()
BEGIN
  INSERT INTO tblSlider (varName, txtImage) VALUES (@varName, @txtImage);
  SELECT LAST_INSERT_ID();
END //

-- Run with ExecuteNonQuery.
DROP PROCEDURE IF EXISTS spUpdateSlider //
CREATE PROCEDURE spUpdateSlider()
BEGIN
  UPDATE tblSlider SET varName = @varName, txtImage = @txtImage WHERE pkID = @pkID;
END //

DROP PROCEDURE IF EXISTS spGetSliderMainData //
CREATE PROCEDURE spGetSliderMainData()
BEGIN
  SELECT * FROM tblSlider WHERE pkID = @pkID;
END //

DROP PROCEDURE IF EXISTS spDeleteSelectedSliderMain //
CREATE PROCEDURE spDeleteSelectedSliderMain()
BEGIN
  DELETE FROM tblSlider WHERE FIND_IN_SET(pkID, @varIDs);
END //

DROP PROCEDURE IF EXISTS spGetSliderMainImages //
CREATE PROCEDURE spGetSliderMainImages()
BEGIN
  SELECT varName, txtImage FROM tblSlider ORDER BY pkID DESC;
END //

DELIMITER ;
