<FORM ACTION="searchResults.php" METHOD="get">
Artist <INPUT TYPE="text" NAME="search" VALUE="<?php echo isset($_GET['search']) ? htmlspecialchars($_GET['search']) : ''; ?>"/>
<INPUT TYPE="submit" VALUE="Search"/>
</FORM>
