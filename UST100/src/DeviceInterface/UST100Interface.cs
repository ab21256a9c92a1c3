/*
 * A Windows Forms front end that keeps on-screen controls in step with a device's holding
 * registers over a Modbus RTU link. At start-up the communication link opens and a background
 * thread polls the device in a loop. On each pass the thread first writes any queued register
 * values, chosen from the selected tab page and the calibration mode. It then reads registers 0 to
 * 69 in one request, copies them into the device's Register objects, and marshals each control
 * update onto the UI thread. If the port is lost, a half-second timer retries it and starts a
 * fresh polling thread once it opens again. The UI and polling threads share several fields
 * without locks: currentPageIndex, seciliKalibrasyon, calibrationBufferLabelValue and
 * configurationWillBeRead.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using DevLib;
using UST100.DeviceInterface.RegisterControls;
using UST100.DeviceInterface.UserFiles;
using UST100.Communication;
using UST100.Utilities;

namespace UST100.DeviceInterface
{
    public partial class UST100Interface : Form
    {

        private void UST100Interface_Load(object sender, EventArgs e)
        {
            // Opening the link here, rather than in the constructor, means the polling thread only
            // starts once the form is loading. The thread calls Invoke on this form.
            startCommunication();
        }

        /// <summary>
        /// Form üzerindeki register kontrollerini bulur, registerlarına bağlar ve adresleriyle birlikte hashtable'a ekler.
        /// </summary>
        /// <param name="control">Taranacak kontrol</param>
        private void findRegisterControlsInForm(Control control)
        {
            // A control counts as a register control only if getRegisterProperties returns
            // non-null for it. Other controls are only walked for their children.
            RegisterProperties properties = getRegisterProperties(control);
            if (properties != null)
            {
                // Only the first control met for an address is bound and stored. A later control
                // with the same address gets no ConnectedRegister and is never refreshed by the
                // poll, but its children are still searched.
                if (!registerControlsWithAddressKey.Contains(properties.RegisterAddress))
                {
                    Register register = device.GetRegisterByAddress(properties.RegisterAddress);
                    // A null register is only logged. The switch below still runs and stores or
                    // uses the null.
                    if (register == null)
                        Console.WriteLine("register null");

                    switch (properties.ControlType)
                    {
                        case RegisterControlType.RegisterComboBox:
                            ((RegisterComboBox)control).ConnectedRegister = register;
                            // Items are appended in ParameterList order. If the combo box starts
                            // empty, item index i matches parameter i, so a register value can
                            // serve as the selected index.
                            for (int i = 0; i < register.ParameterList.Count; i++)
                                ((RegisterComboBox)control).Items.Add(register.ParameterList[i].Name);
                            break;
                        case RegisterControlType.RegisterLabel:
                            ((RegisterLabel)control).ConnectedRegister = register;
                            break;
                        case RegisterControlType.RegisterNumericUpDown:
                            ((RegisterNumericUpDown)control).ConnectedRegister = register;
                            break;
                        case RegisterControlType.RegisterTextBox:
                            ((RegisterTextBox)control).ConnectedRegister = register;
                            break;
                    }
                    // The key is the address as RegisterAddress returns it. Lookups elsewhere cast
                    // to short because a boxed short never equals a boxed int in a Hashtable, so
                    // key 2 as an int would miss.
                    registerControlsWithAddressKey.Add(properties.RegisterAddress, control);
                }
            }

            // The walk is depth-first with the parent checked before its children. The order of
            // Controls therefore decides which duplicate-address control wins.
            foreach (Control child in control.Controls)
                findRegisterControlsInForm(child);
        }

        private void startCommunication()
        {
            //pnp calismasi icin ekleniyor
            if (rtu == null)
            {
                try
                {
                    // The link is only created while rtu is null. Once an instance exists, later
                    // calls leave it as it is.
                    rtu = new ModbusRTU();
                    rtu.OpenProtocol();
                    // A polling thread that is still alive is not replaced, so at most one
                    // surekliOku loop is started from here.
                    if (commThread != null && commThread.IsAlive)
                    {
                        Console.WriteLine("hala çalışıyor");
                    }
                    else
                    {
                        commThread = new Thread(new ThreadStart(surekliOku));
                        commThread.IsBackground = true;
                        commThread.Start();
                    }
                }
                catch     //port seçilmemiş ise
                {
                    // The single-argument Timer constructor uses the timer itself as the callback
                    // state, which is the object portControl locks. A due time of 0 with a 500 ms
                    // period means the first retry runs at once and then every half second.
                    TimerCallback timCB = new TimerCallback(portControl);
                    portRestartTimer = new System.Threading.Timer(timCB);
                    portRestartTimer.Change(0, 500);
                    // The half-open protocol is closed so that portControl can call OpenProtocol
                    // again from a clean state.
                    rtu.CloseProtocol();

                }
            }
            else{ if (rtu.PortOpen) return; }
        }

        /// <summary>
        /// Ekranın belli periyotlarla guncellenmesinden sorumlu metod/thread.
        /// her dongude connection indicator rengi guncellenir.
        /// </summary>
        private void surekliOku()
        {
            // The loop has no sleep, so its pace is set only by the serial round trips and by the
            // Invoke calls that wait on the UI thread. It ends when communicationTerminated is
            // set, or by returning after a fatal error. After the bulk read, while input
            // calibration is selected, degiskenDeger is refreshed from the Register at address 1,
            // which that read has just updated.
            while (!communicationTerminated)
            {
                try
                {
                    // The calibration page sits at a different tab index depending on the device
                    // code: index 3 when Code is 19, index 5 otherwise. Tab indexes not listed
                    // queue nothing on this pass.
                    if (device.Code == 19)
                    {
                        switch (currentPageIndex)
                        {
                            case 3:
                                {
                                    // On the calibration page, register 0 receives the selected
                                    // calibration register's address on every pass. For example,
                                    // if the selected button is bound to register 29, the packet
                                    // is (1, 0, 29).
                                    if (currentCalibrationRegister != null)
                                        oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 0, (short)currentCalibrationRegister.Address));

                                    if (seciliKalibrasyon == KalibrasyonTipleri.OutputKalibrasyonu)
                                        if (calibrationBufferLabelValue.ToString().Length != 0)
                                            oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 1, (short)calibrationBufferLabelValue));
                                    break;
                                }
                            case 0:
                            case 1:
                            case 2:
                                // On the listed non-calibration pages, 0 is written to register 0
                                // on every pass, in place of a calibration address.
                                oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 0, 0));
                                break;
                        }
                    }
                    else
                        switch (currentPageIndex)
                        {
                            case 5:
                                {
                                    if (currentCalibrationRegister != null)
                                        oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 0, (short)currentCalibrationRegister.Address));

                                    if (seciliKalibrasyon == KalibrasyonTipleri.OutputKalibrasyonu)
                                        if (calibrationBufferLabelValue.ToString().Length != 0)
                                            oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 1, (short)calibrationBufferLabelValue));
                                    break;
                                }
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                oncelikliYazmaPaketKuyrugu.Enqueue(new WritePacket(1, 0, 0));
                                break;

                        }

                    // Everything queued is written before the read, so a value set this pass is
                    // already on the device when the read below takes place. A write that fails
                    // without a fatal error is dropped, and the loop moves on to the next packet.
                    while (oncelikliYazmaPaketKuyrugu.Count > 0) //yazılacak birsey olup olmadığı sorgulanıyor   
                    {
                        WritePacket wp = oncelikliYazmaPaketKuyrugu.Dequeue();

                        try
                        {
                            rtu.WriteSingleRegister(wp.deviceAddress, wp.regAddress, wp.regValue);
                            ChangeCommunicationStatus(true, null);
                        }
                        catch (Exception exc)
                        {
                            ChangeCommunicationStatus(false, exc.Message);
                            // Returning ends this thread. isErrorFatal has already started the
                            // restart timer, and that timer starts a new thread once this one is
                            // no longer alive.
                            if (isErrorFatal(exc.ToString())) return;
                        }
                    }     //kuyruktaki deger işleniyor.ve sıradaki yazıyor


                    try
                    {
                        // A single request reads 70 registers starting at address 0, so vals[a]
                        // holds the register at address a for a from 0 to 69.
                        short[] vals = rtu.ReadMultipleHoldingRegisters(1, 0, 70);
                        // Any register in the device table with an address of 70 or more makes the
                        // copy throw IndexOutOfRangeException. That exception is handled by the
                        // catch just below.
                        updateRegisterControl(registerControlsWithAddressKey, vals);
                        ChangeCommunicationStatus(true, null);
                    }
                    catch (Exception exc)
                    {
                        ChangeCommunicationStatus(false, exc.Message);
                        if (isErrorFatal(exc.ToString())) return;
                    }

                    //auto zero register ı okutuluyor
                    if (seciliKalibrasyon == KalibrasyonTipleri.InputKalibrasyonu)
                    {
                        //auto zero registerı okunuyor 
                        updateRegisterControl(degiskenDeger, device.GetRegisterByAddress(1));
                    }
                }
                catch (Exception exc)
                {
                    // Any other exception in the pass clears the pending writes and starts a new
                    // pass, so those writes are lost rather than retried.
                    ChangeCommunicationStatus(false, exc.Message);
                    oncelikliYazmaPaketKuyrugu.Clear();
                }
            }
        }

        /// <summary>
        /// This runs on a thread-pool timer thread, one tick of its timer (state) at a time. Once the
        /// port opens it disposes its own timer and then starts a new polling thread; a port that
        /// does not open yet is closed again and tried on the next tick.
        /// </summary>
        private void portControl(Object state)
        {
            // state is the timer itself, so overlapping ticks of the same timer run one after
            // another.
            lock (state)
            {
                // The restart waits until the old polling thread has exited. It also waits until
                // PortAvailable reports the port is present, so a tick before then does nothing.
                if (rtu != null && !commThread.IsAlive)
                    if (rtu.PortAvailable())
                    {
                        try
                        {
                            // On failure the protocol is closed and the timer keeps running. The
                            // next tick tries again.
                            rtu.OpenProtocol();
                        }
                        catch
                        {
                            rtu.CloseProtocol();
                            return;
                        }
                        // The timer is disposed before the new thread starts, so later ticks that
                        // are already queued do not start a second thread.
                        portRestartTimer.Dispose();
                        commThread = new Thread(new ThreadStart(surekliOku));
                        // As in startCommunication, a background thread does not keep the process
                        // alive after the form closes.
                        commThread.IsBackground = true;
                        commThread.Start();
                    }
            }
        }

        /// <summary>
        /// Port kullanılamıyorsa hata fatal kabul edilir; port kapatılır ve port kontrol timer'ı başlatılır. Öbür türlü hiçbir şey olmaz
        /// </summary>
        /// <param name="message"></param>
        private bool isErrorFatal(string message)
        {
            // Only a missing port counts as fatal. Any other failure returns false, and the caller
            // carries on polling.
            if (!rtu.PortAvailable())
            {
                // The restart timer is set up in the same way as in startCommunication, with an
                // immediate first tick and then 500 ms periods. It replaces any earlier timer held
                // in portRestartTimer.
                TimerCallback timCB = new TimerCallback(portControl);
                portRestartTimer = new System.Threading.Timer(timCB);
                portRestartTimer.Change(0, 500);
                rtu.CloseProtocol();
                return true;
            }
            else return false;
        }

        private void UST100Interface_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Shutdown runs before the form is disposed, so the polling thread stops calling
            // Invoke on the form.
            terminateAllOperations();
        }

        private void OpenWaitScreen()
        {
            WaitScreen waitscreen = new WaitScreen();
            // The wait screen is centred horizontally and placed 100 px below the vertical centre.
            // For example, a form at X 100 and 800 px wide with a 300 px screen puts the screen at
            // X 100 + (800 − 300) / 2 = 350.
            waitscreen.Location = new Point(this.Location.X + (this.Width - waitscreen.Width) / 2, Location.Y + (this.Height - waitscreen.Height) / 2 + 100);
            waitscreen.Show();
            Thread.Sleep(2000);
        }

        #region GUI Kontrol Metodlari
        #region extended tabcontrol related
        private void extendedTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The polling thread reads this index on each pass to choose which register writes to
            // queue.
            currentPageIndex = this.extendedTabControl1.SelectedIndex;
        }

        private void CalibrationButtonActivated(object sender, EventArgs e)
        {
            // The sender must be a ConnectedButton, otherwise the cast throws
            // InvalidCastException.
            ChangeCalibrationType((ConnectedButton)sender);
        }

        /// <summary>
        /// Secilen gruba gore kalibrasyon tipi ve gruplari guncellenir
        /// </summary>
        /// <param name="kalibrasyonButonu">Calibration Group buttonundan gelen Connected Button nesnesi</param>
        private void ChangeCalibrationType(ConnectedButton kalibrasyonButonu)
        {
            // changeCalibrationButtonFace toggles the style, so calling it on the previous button
            // restores its normal look. If the same button is clicked twice, it is toggled off
            // here and back on below, and it stays highlighted.
            if (lastClickedCalibrationButton != null)
                changeCalibrationButtonFace(lastClickedCalibrationButton);

            lastClickedCalibrationButton = kalibrasyonButonu;
            // From the next pass, the polling thread writes this register's address to register 0
            // while the calibration page is shown.
            currentCalibrationRegister = lastClickedCalibrationButton.ConnectedRegisterUserControl.ConnectedRegister;

            seciliKalibrasyonTipi.Text = lastClickedCalibrationButton.Text;
            changeCalibrationButtonFace(lastClickedCalibrationButton);


            // ButtonType 1 selects input calibration. Any other value selects output calibration,
            // which shows the numeric entry and makes the poll write calibrationBufferLabelValue
            // to register 1.
            if (lastClickedCalibrationButton.ButtonType == 1)
            {
                outputCalibrationNumericUpDown.Visible = false;
                seciliKalibrasyon = KalibrasyonTipleri.InputKalibrasyonu;
            }
            else
            {
                outputCalibrationNumericUpDown.Visible = true;
                seciliKalibrasyon = KalibrasyonTipleri.OutputKalibrasyonu;
            }

            switch (seciliKalibrasyon)
            {
                case KalibrasyonTipleri.InputKalibrasyonu:

                    break;
                case KalibrasyonTipleri.OutputKalibrasyonu:
                    // Convert.ToInt16 on the bound control's text throws FormatException for
                    // non-numeric text and OverflowException outside −32768 to 32767. Both the
                    // numeric entry and degiskenDeger start from the register's current shown
                    // value.
                    outputCalibrationNumericUpDown.Value = Convert.ToInt16(lastClickedCalibrationButton.ConnectedRegisterUserControl.Text);
                    degiskenDeger.Value = Convert.ToInt16(lastClickedCalibrationButton.ConnectedRegisterUserControl.Text);
                    break;
            }
        }



        private void changeCalibrationButtonFace(ConnectedButton button)
        {
            // The face toggles between two states: Flat with a SkyBlue background means selected,
            // and Standard with Gainsboro means not selected.
            if (button.FlatStyle == FlatStyle.Flat)
            {
                button.FlatStyle = FlatStyle.Standard;
                button.BackColor = Color.Gainsboro;
            }
            else
            {
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
                button.BackColor = Color.SkyBlue;
            }

        }
        #endregion

        #region connection indicator related
        /// <summary>
        /// Sonlandırma gerektiren eylemlerin tetiklenmesini sağlayan metot.Main frame kapanınca çağrılır. 
        /// </summary>
        private void terminateAllOperations()
        {
            try
            {
                // The flag is set first. The polling loop then stops after its current pass, and
                // ChangeCommunicationIndicator stops invoking onto the closing form.
                communicationTerminated = true;

                // The timer is disposed before the thread is aborted, so a pending portControl
                // tick cannot start a new polling thread during shutdown.
                if (portRestartTimer != null)
                    portRestartTimer.Dispose();

                // If no polling thread was ever created, as when the port failed to open at
                // start-up, commThread is null. This check then throws, and the catch exits the
                // application.
                if (commThread.IsAlive)
                    commThread.Abort();

                // rtu is closed and set to null last, after the thread that uses it has been
                // stopped.
                if (rtu != null)
                {
                    rtu.CloseProtocol();
                    rtu = null;
                }
            }
            catch
            {
                Console.WriteLine("error on form close");
                Application.Exit();
            }
        }

        /// <summary>
        /// periyodik okuma thread'i tarafından çağrılır
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        private void ChangeCommunicationStatus(bool status, string message)
        {
            // This is the callback target that ChangeCommunicationIndicator passes to Invoke. A
            // call from a worker thread comes back through here on the UI thread.
            ChangeCommunicationIndicator(status, message);
        }

        /// <summary>
        /// ChangeCommunicationStatus tarafından çağrılır.
        /// Anlık communication durumuna göre rengi değiştinlen indicator'u değiştirir.
        /// </summary>
        /// <param name="status"></param>
        private void ChangeCommunicationIndicator(bool status, string message)
        {
            // A status arriving after shutdown began is ignored, so Invoke is never called on a
            // form that is closing.
            if (communicationTerminated) { return; }        //form kapanırken bu metod çalışmaz.
            // Invoke blocks the polling thread until the UI thread has updated the indicator.
            if (this.connectionIndicator.InvokeRequired)
            {
                UpdateComStatusCallback d = new UpdateComStatusCallback(ChangeCommunicationStatus);
                this.Invoke(d, new object[] { status, message });
            }
            else
            {
                // The colour changes only between errorStateColor and commStateColor, and only on
                // a change of state. A success while already in the OK colour, or a failure while
                // already in error, leaves the colour as it is.
                if ((this.connectionIndicator.BackColor == errorStateColor) && status == true)
                {
                    connectionIndicator.BackColor = commStateColor;
                }
                else
                    if ((this.connectionIndicator.BackColor == Color.LimeGreen) && status == false)
                    {
                        connectionIndicator.BackColor = errorStateColor;

                        // Preview values are cleared only on the switch into the error state.
                        // Lookups use short keys 2 to 9, and each of those addresses must be bound
                        // to a RegisterLabel. A missing key yields null, and setting Text on it
                        // throws NullReferenceException.
                        clearPreviewIndicators();
                    }
                // Every failure message is written to the console, even when the colour does not
                // change.
                if (status == false)
                    Console.WriteLine(message);
            }
        }

        /// <summary>
        /// Layout da yeralan  (Status.Vert./Stat.Hor.) preview sayfalarındaki  iletişimin kopması durumunda ölçülen değerleri temizler.
        /// </summary>
        private void clearPreviewIndicators()
        {
            ((RegisterLabel)registerControlsWithAddressKey[(short)2]).Text = "";          //input 1
            ((RegisterLabel)registerControlsWithAddressKey[(short)3]).Text = "";          //input 2
            ((RegisterLabel)registerControlsWithAddressKey[(short)4]).Text = "";          //output 1
            ((RegisterLabel)registerControlsWithAddressKey[(short)5]).Text = "";          //output 2
            ((RegisterLabel)registerControlsWithAddressKey[(short)6]).Text = "";          //output
            ((RegisterLabel)registerControlsWithAddressKey[(short)7]).Text = "";          //. output 1
            ((RegisterLabel)registerControlsWithAddressKey[(short)8]).Text = "";          //maksimum 1
            ((RegisterLabel)registerControlsWithAddressKey[(short)9]).Text = "";          //miminimum 1

        }
        #endregion

        #region device-gui update related

        private void updateRegisterControl(Control control, Register register)
        {
            // A missing register, such as address 1 not being in the device table, skips the
            // update quietly.
            if (register == null)      //register yok ise sıkıntı 
                return;

            UpdateControl(control, register);
        }

        private void updateRegisterControl(Hashtable registerControlList, short[] Registervalues)
        {
            // With no bound controls, the method returns before copying any values. The Register
            // objects then keep their old values, and firstReadFinished stays false.
            if (registerControlList == null || registerControlList.Count == 0)   //register yok ise sıkıntı 
                return;

            // Every register known to the device is refreshed, including those with no control,
            // because other methods read related registers (input type, scale, unit) through
            // GetRegisterByAddress.
            foreach (DictionaryEntry pairs in device.RegisterAddressTable)
            {
                Register register = (Register)pairs.Value;
                register.Value = Registervalues[register.Address];
            }

            //bu thread time içinde configuration okunursa yanlış değer atıyabiliyor o yüzden
            //configurationWillBeRead signleton değerini local'e eşitliyorum yanlış overwrite'ı önlemek için 
            bool localReadFlag = configurationWillBeRead;  //bu flag elemanları set edip kapatır
            // The flag is read once into localReadFlag, so a button press during this pass cannot
            // apply to only some of the configuration controls. Either all of them update on this
            // pass, or none do.
            foreach (DictionaryEntry pairs in registerControlList)
            {
                Control control = (Control)pairs.Value;
                Register register;
                try
                {
                    RegisterProperties rp = getRegisterProperties(control);     //component'lerin tagında register özellikleri  

                    register = rp.ConnectedRegister;
                    // Addresses 10 to 43 are refreshed from the device only during a configuration
                    // read, so values the user is editing are not overwritten on every pass. All
                    // other addresses refresh on every pass.
                    if (register.Address >= 10 && register.Address <= 43)    //configuration değerleri denetlenmesi
                    {                                                        //bu registerlar sürekli set edilmek istenirse
                        if (localReadFlag)                                   // configuratin okuma kapatılmali
                            UpdateControl(control, register);
                    }
                    else
                        UpdateControl(control, register);                     //diğer registerlar set edilir
                }
                catch (Exception exc)
                { Console.WriteLine("Error" + exc.Message + control.Name); }        //control üzerindeki register bilgisi okunamady

            }
            // outputValueTypesChanged ignores changes until this flag is set.
            firstReadFinished = true;
            // The flag is cleared only if it was already set when this pass began. Example: a
            // press in the middle of a pass sets the flag while localReadFlag is false, so the
            // flag survives and the next pass performs the read.
            if (configurationWillBeRead == true && localReadFlag == true)
                configurationWillBeRead = false;                            //configurationun okunmasi bitince bu flag sifirlanir	
        }

        /// <summary>
        /// RegisterLabel tipindeki kontrollerin update edilmesini sağlar. Aynı zamanda Label UserControlün Value değerini sabitler.
        /// </summary>
        /// <param name="control">Update etmeye uygun tipteki herhangi bir kontrol</param>
        /// <param name="register">Kontrolün DevLib Registerını set eder.</param>
        private void UpdateControl(Control control, Register register)
        {
            // Each control update is marshalled on its own, so one pass makes one blocking Invoke
            // for each control.
            if (control.InvokeRequired)
            {
                UpdateRegisterControlCallback d = new UpdateRegisterControlCallback(UpdateControl);
                this.Invoke(d, new object[] { control, register });
            }
            else
            {
                // The dispatch is by the control's register type. Plain NumericLabel controls fall
                // to the default case, and any other control is left unchanged.
                switch (getRegisterType(control))
                {
                    case RegisterControlType.RegisterComboBox:

                        ((RegisterComboBox)control).VisibleValue = register.Value;                  //******************************************
                                                                                                    //*******Combobox Change  Subrotinleri******
                        if (register.Address == 28)                                                 //*****************************************
                        {
                            // After the value is shown, a combo box at a type-selecting address
                            // also updates the dependent panels. Addresses 28 and 36 drive the
                            // output coefficient groups, 16 and 25 the CJC panels, and 10 and 19
                            // the input-type panels.
                            changeOutputCoefVisibility(register.Value, Output1KatsayiGurubu, O1K4Group, output1Formula);
                        }
                        else if (register.Address == 36)
                        {
                            changeOutputCoefVisibility(register.Value, Output2KatsayiGurubu, O2K4Group, output2Formula);
                        }
                        else if (register.Address == 16)
                        {
                            changeCJCVisibility(1, register.Value);
                        }
                        else if (register.Address == 25)
                        {
                            changeCJCVisibility(2, register.Value);
                        }
                        else if (register.Address == 10)
                        {
                            changeInputTypeVisibility(1, register.Value);
                        }
                        else if (register.Address == 19)
                        {
                            changeInputTypeVisibility(2, register.Value);
                        }
                        break;
                    case RegisterControlType.RegisterLabel:

                        updatePreviewIndicators((RegisterLabel)control, register);
                        break;
                    case RegisterControlType.RegisterNumericUpDown:
                        setNumericUpDownParameters((RegisterNumericUpDown)control, register);
                        break;
                    case RegisterControlType.RegisterTextBox:
                        ((RegisterTextBox)control).VisibleValue = register.Value;
                        break;
                    default:
                        if (control.GetType() == typeof(NumericLabel))
                            ((NumericLabel)control).Value = register.Value;
                        break;
                }
            }
        }



        /// <summary>
        /// Combobox dan Input type okundugunda gerekli type için visibility değiştirilir.
        /// </summary>
        /// <param name="sensorNumber">Hangi input type için değer okundu (1 veya 2)</param>
        /// <param name="value">Combobox da okunanRegisterType değeri(ADC PT-100.....)</param>
        private void changeInputTypeVisibility(int sensorNumber, short value)
        {
            // Any sensorNumber other than 1 is treated as sensor 2.
            Panel temperatureGroup = null;
            GroupBox typeGroup = null;

            if (sensorNumber == 1)
            {
                temperatureGroup = input1TUGroupBox;
                typeGroup = input1CJCTypeGroupBox;

            }
            else
            {
                temperatureGroup = input2TUGroupBox;
                typeGroup = input2CJCTypeGroupBox;
            }


            // Values 0 and 1 hide both groups, and 2 shows only the temperature group. Every other
            // value, including negative ones, shows both groups.
            if (value == 0 || value == 1)
            {   //adc veya mv secilmis    
                temperatureGroup.Visible = false;
                typeGroup.Visible = false;
            }
            else
            {
                // With value 2, the temperature group is shown and the type group stays hidden.
                if (value == 2)
                {   //pt100 = temperature up down degeri var
                    temperatureGroup.Visible = true;
                    typeGroup.Visible = false;
                }
                else
                {  //thermocouple secilmis, cjc type var
                    temperatureGroup.Visible = true;
                    typeGroup.Visible = true;
                }
            }
        }


        private void setNumericUpDownParameters(RegisterNumericUpDown control, Register reg)
        {
            //output value kalibrasyon
            if (reg.Address == 29 || reg.Address == 30 || reg.Address == 31 || reg.Address == 32 || reg.Address == 37 || reg.Address == 38 || reg.Address == 39 || reg.Address == 40)
            {
                // The maximum works out to 655.36, and the multiplier to 0.005, with two decimal
                // places.
                control.Minimum = new Decimal(-65536, 0, 0, true, 2);
                control.Maximum = new Decimal(65536, 0, 0, false, 2);
                control.DecimalPlaces = 2;
                control.MulCoefficient = new Decimal(5, 0, 0, false, 3);
                control.VisibleValue = reg.Value;
            }
            else
                //output min-max value
                if (reg.Address == 34 || reg.Address == 35 || reg.Address == 42 || reg.Address == 43)
                {
                    // These addresses take their unit from register 33 for output 1 (34, 35) or
                    // register 41 for output 2 (42, 43).
                    control.DecimalPlaces = 3;
                    int unit = -1;
                    Label lowUnitLabel = null;
                    Label highUnitLabel = null;
                    if (reg.Address == 34 || reg.Address == 35)
                    {
                        // The unit register's value comes from the same poll pass, because all
                        // registers are copied before any control updates.
                        unit = device.GetRegisterByAddress(33).Value;
                        lowUnitLabel = O1TBirim1;
                        highUnitLabel = O1TBirim2;
                    }
                    else
                    {
                        unit = device.GetRegisterByAddress(41).Value;
                        lowUnitLabel = O2TBirim1;
                        highUnitLabel = O2TBirim2;
                    }

                    // Unit 0 means mA: the range is 0 to 22 and the multiplier is 0.001. Any other
                    // unit value means V: the range is 0 to 11 and the multiplier is 0.0005. These
                    // match the ranges set in outputValueTypesChanged.
                    if (unit == 0)
                    {
                        control.Minimum = new Decimal(0);
                        control.Maximum = new Decimal(22);
                        control.MulCoefficient = new Decimal(1, 0, 0, false, 3);
                        lowUnitLabel.Text = "mA";
                        highUnitLabel.Text = "mA";
                    }
                    else
                    {

                        control.Minimum = new Decimal(0);
                        control.Maximum = new Decimal(11);
                        control.MulCoefficient = new Decimal(5, 0, 0, false, 4);
                        lowUnitLabel.Text = "V";
                        highUnitLabel.Text = "V";
                    }
                    control.VisibleValue = reg.Value;
                }
                else
                {   //input-output temperature min max value 


                    int type;
                    int scaleType;
                    // Addresses 11 and 12 take the sensor type from register 10 and the scale from
                    // register 15. Addresses 20 and 21 use registers 19 and 24 instead.
                    if (reg.Address == 11 || reg.Address == 12 || reg.Address == 20 || reg.Address == 21)
                    {
                        scaleType = -1;
                        if (reg.Address == 11 || reg.Address == 12) //1.sensor
                            type = device.GetRegisterByAddress(10).Value;    //1.sensor type
                        else                                         //2.sensor
                            type = device.GetRegisterByAddress(19).Value;    //2.sensor type

                        // scaleType stays at −1 for types 0 and 1, which have no temperature
                        // scale. It is set from the scale register only for type 2 and above.
                        if (type == 0)   //adc secilmis
                        {
                            control.MulCoefficient = new decimal(1, 0, 0, false, 3);
                            control.DecimalPoint = 3;
                            updateUnitLabels(reg.Address, "mA");
                        }
                        else if (type == 1)  //mv secilmis
                        {
                            control.MulCoefficient = new decimal(2, 0, 0, false, 3);
                            control.DecimalPoint = 3;
                            updateUnitLabels(reg.Address, "mV");
                        }
                        else    //pt100 veya thermocouple secilmis
                        {

                            // For types 2 and above, a scale of 0 gives a multiplier of 0.1 and
                            // °C. Any other scale gives 0.2 and °F.
                            if (reg.Address == 11 || reg.Address == 12)
                                scaleType = device.GetRegisterByAddress(15).Value;   //1.sensor temperature scale
                            else
                                scaleType = device.GetRegisterByAddress(24).Value;   //2.sensor temperature scale

                            if (scaleType == 0)     //celcius scale
                            {
                                control.MulCoefficient = new decimal(1, 0, 0, false, 1);
                                control.DecimalPoint = 1;
                                updateUnitLabels(reg.Address, "°C");
                            }
                            else
                            {
                                control.MulCoefficient = new decimal(2, 0, 0, false, 1);
                                control.DecimalPoint = 1;
                                updateUnitLabels(reg.Address, "°F");
                            }

                        }
                        // sicaklikDizisi has one row per sensor type, with column 0 the lower
                        // limit and column 1 the upper limit. A type beyond the table's rows
                        // throws IndexOutOfRangeException.
                        decimal mini = new decimal(0);
                        decimal maxi = new decimal(0);
                        if(scaleType == -1)
                        {
                                mini = sicaklikDizisi[type, 0];
                                maxi = sicaklikDizisi[type, 1];                    
                        }
                        else if (scaleType == 0)
                        {
                                mini = sicaklikDizisi[type, 0];
                                maxi = sicaklikDizisi[type, 1];
                        }
                        else
                        {    //fahrenheit secilmis
                            // Fahrenheit limits are converted from the Celsius table rather than
                            // stored. With the usual F = C × 9/5 + 32, a −20 °C limit becomes −4
                            // °F.
                            mini = GeneralFunctions.CelciusToFahrenheit(sicaklikDizisi[type, 0]);
                            maxi = GeneralFunctions.CelciusToFahrenheit(sicaklikDizisi[type, 1]);
                            
                        }
                        control.Minimum = mini;
                        control.Maximum = maxi;
                        control.VisibleValue = reg.Value;
                    }
                    else
                        if (reg.Address == 17 || reg.Address == 26)  //tcone temperature down kismi
                        {
                            // Addresses 17 and 26 are set up only when the sensor type is 3 or
                            // higher. For types 0 to 2 the control keeps its earlier range and
                            // value, and VisibleValue is not updated.
                            scaleType = 0;

                            if (reg.Address == 17) //1.sensor
                                type = device.GetRegisterByAddress(10).Value;    //1.sensor type
                            else                           //2.sensor
                                type = device.GetRegisterByAddress(19).Value;    //2.sensor type

                            if (type >= 3) //thermocouple secilmis
                            {
                                if (reg.Address == 17)
                                    scaleType = device.GetRegisterByAddress(15).Value;   //1.sensor temperature scale
                                else
                                    scaleType = device.GetRegisterByAddress(24).Value;   //2.sensor temperature scale

                                // The two ranges describe the same span: −20 × 9/5 + 32 = −4 and
                                // 100 × 9/5 + 32 = 212.
                                if (scaleType == 0)     //celcius scale
                                {
                                    control.Minimum = new decimal(-20);
                                    control.Maximum = new decimal(100);
                                    control.MulCoefficient = new decimal(1, 0, 0, false, 1);
                                    control.VisibleValue = reg.Value;
                                    control.DecimalPlaces = 1;
                                }
                                else
                                {
                                    control.Minimum = new decimal(-4);
                                    control.Maximum = new decimal(212);
                                    control.MulCoefficient = new decimal(2, 0, 0, false, 1);
                                    control.DecimalPlaces = 1;
                                    control.VisibleValue = reg.Value;
                                }

                            }
                        }

                        else
                        {
                            // For addresses 14 and 23, the register limits are divided by 10 and
                            // the step is 0.1. For example, a MinimumValue of −100 gives a minimum
                            // of −10.0.
                            if (reg.Address == 14 || reg.Address == 23)  //offsets
                            {
                                control.Minimum = Convert.ToDecimal(reg.MinimumValue) / 10;
                                control.Maximum = Convert.ToDecimal(reg.MaximumValue) / 10;
                                control.Increment = new Decimal(1, 0, 0, false, 1);
                                control.VisibleValue = reg.Value;
                            }
                            else
                            {
                                // Other addresses take their range straight from the register.
                                // This branch does not set VisibleValue, so these controls show
                                // only what was set elsewhere.
                                control.Minimum = reg.MinimumValue;
                                control.Maximum = reg.MaximumValue;
                                control.DecimalPlaces = 1;
                            }

                        }

                }
        }

        private void updateUnitLabels(int address, string unit)
        {
            // Addresses 11, 12 and 17 label the input 1 units. Any other address, such as 20 or 21
            // from setNumericUpDownParameters, labels input 2.
            switch (address)
            {
                case 11:
                case 12:
                case 17:
                    {
                        input1TULabel1.Text = unit;
                        input1TULabel2.Text = unit;
                        input1TULabel3.Text = unit;
                        break;
                    }

                default:
                    {
                        input2TULabel1.Text = unit;
                        input2TULabel2.Text = unit;
                        input2TULabel3.Text = unit;
                        break;
                    }
            }
        }
        private void updatePreviewIndicators(RegisterLabel control, Register register)
        {
            // Addresses 2 and 3 take their type from register 10 or 19. For temperature types, the
            // scale comes from register 15 or 24.
            if (register.Address == 2 || register.Address == 3)  //input1-2 block
            {
                int inputType = -1;
                Label unitLabel = null;
                if (register.Address == 2)
                {
                    inputType = device.GetRegisterByAddress(10).Value;   //input type
                    unitLabel = previewInput1Unit;
                }
                else if (register.Address == 3)
                {
                    inputType = device.GetRegisterByAddress(19).Value;   //input type
                    unitLabel = previewInput2Unit;
                }

                // Type 0 gives mA with a multiplier of 0.001, and type 1 gives mV with 0.002. Both
                // show three decimals.
                if (inputType == 0)
                {   //input type adc
                    unitLabel.Text = "mA";
                    control.MulCoefficient = new decimal(1, 0, 0, false, 3);
                    control.DecimalPoint = 3;
                }
                else
                    if (inputType == 1)
                    {  //input type mv
                        unitLabel.Text = "mV";
                        control.MulCoefficient = new decimal(2, 0, 0, false, 3);
                        control.DecimalPoint = 3;
                    }
                    else
                    {   //pt100 veya thermocouple seçilmiş
                        // Any type of 2 or above is shown as a temperature. A scale of 0 selects
                        // °C with a multiplier of 0.1, and any other scale selects °F with 0.2.
                        int scaleType = -1;
                        if (register.Address == 2)                             //input 1 
                            scaleType = device.GetRegisterByAddress(15).Value; //1.sensor temperature scale
                        else                                                        //input2
                            scaleType = device.GetRegisterByAddress(24).Value; //2.sensor temperature scale

                        if (scaleType == 0)
                        {    //celcius scale
                            unitLabel.Text = "°C";
                            control.MulCoefficient = new decimal(1, 0, 0, false, 1);
                            control.DecimalPoint = 1;
                        }
                        else
                        {	//fahrenheit scale
                            unitLabel.Text = "°F";
                            control.MulCoefficient = new decimal(2, 0, 0, false, 1);
                            control.DecimalPoint = 1;
                        }
                    }

                control.VisibleValue = register.Value;
            }
            else
                if (register.Address == 6 || register.Address == 7)  //output1-2 block
                {
                    int outputType = -1;
                    Label unitLabel = null;
                    if (register.Address == 6)                                          //output 1
                    {
                        outputType = device.GetRegisterByAddress(33).Value; //output type
                        unitLabel = previewOutput1Unit;
                    }
                    else                                                    //output 2
                    {
                        outputType = device.GetRegisterByAddress(41).Value; //output type
                        unitLabel = previewOutput2Unit;

                    }
                    // For addresses 6 and 7, type 0 gives mA with a multiplier of 0.001 and type 1
                    // gives V with 0.0005. Any other type leaves the unit text, multiplier and
                    // decimals as they were, and only the value is refreshed.
                    if (outputType == 0)
                    {
                        unitLabel.Text = "mA";
                        control.MulCoefficient = new decimal(1, 0, 0, false, 3);
                        control.DecimalPoint = 3;

                    }
                    else
                        if (outputType == 1)
                        {   //V type selected
                            unitLabel.Text = "V";
                            control.MulCoefficient = new decimal(5, 0, 0, false, 4);
                            control.DecimalPoint = 3;
                        }
                    control.VisibleValue = register.Value;
                }
                else
                    if (register.Address == 4 || register.Address == 5 || register.Address == 8 || register.Address == 9)  //maximum- minimum- rectilinear
                    {
                        // Addresses 4, 5, 8 and 9 use a fixed multiplier of 0.005 with two
                        // decimals.
                        control.MulCoefficient = new decimal(5, 0, 0, false, 3);
                        control.DecimalPoint = 2;
                        control.VisibleValue = register.Value;
                    }
                    else
                    {
                        // All remaining labels show the raw register value with no scaling and no
                        // decimals.
                        control.MulCoefficient = new decimal(1);
                        control.DecimalPoint = 0;
                        control.VisibleValue = register.Value;
                    }
        }

        /// <summary>
        /// The handler copies the entry into degiskenDeger. Convert.ToInt16 rounds a decimal to the
        /// nearest whole number, and a value halfway between goes to the even one, so 2.5 becomes
        /// 2.
        /// </summary>
        private void outputCalibrationNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            //aktif calibration  degeri kismina okunan outputCalibrationNumericUpDown degeri setleniyor
            degiskenDeger.Value = Convert.ToInt16(outputCalibrationNumericUpDown.Value);
        }

        /// <summary>
        /// The value stored here is what surekliOku writes to register 1 on each pass while output
        /// calibration is selected. Convert.ToInt32 rounds in the same way as in the handler above.
        /// </summary>
        private void degiskenDeger_TextChanged(object sender, EventArgs e)
        {
            //periyodik okunan degiskenDeger text'i change ed edilince bufferlabel value set ediliyor
            calibrationBufferLabelValue = Convert.ToInt32(degiskenDeger.Value);
        }

        #endregion

        #endregion

        #region gui eventler
        private void readConfigurationButton_Click(object sender, EventArgs e)
        {
            // The next poll pass reads this flag, refreshes the configuration controls at
            // addresses 10 to 43 from the device, and then clears it.
            configurationWillBeRead = true;
            // The wait screen runs on its own thread, which sleeps for two seconds and then
            // returns, so the click handler returns at once.
            Thread readconfThread = new Thread(new ThreadStart(OpenWaitScreen));
            readconfThread.Start();
        }

        private void InputTypeChangedEvent(object sender, EventArgs e)
        {
            // While a configuration read is pending, changes are ignored here. The ranges and
            // defaults that these handlers set are therefore not applied during the read.
            if (configurationWillBeRead)
                return;

            RegisterComboBox combobox = (RegisterComboBox)sender;
            // The sender must be a RegisterComboBox. Addresses not listed below are ignored.
            short regAddress = combobox.RegisterAddress;

            if (regAddress == 10)                   //input type 1 visibility
            {
                inputTypeChanged(1, false);
            }
            else
                if (regAddress == 19) //input type 2 visibility
                {
                    inputTypeChanged(2, false);
                }
            
                else if (regAddress == 15)  //input type sensor 1 temperature scale value change
                {
                    inputTypeChanged(1, true);
                }
                else if (regAddress == 24)  //input tip sensor 2 temperature scale value change
                {
                    inputTypeChanged(2, true);
                }
                else if (regAddress == 16)   //sensor type changed input 1 visibility
                {
                    changeCJCVisibility(1, combobox.SelectedIndex);
                }
                else if (regAddress == 25)   //sensor type changed input 2 visibility
                {
                    changeCJCVisibility(2, combobox.SelectedIndex);
                }
                else if (regAddress == 28)  //output types changed
                {
                    // The last four arguments are the coefficient register addresses for this
                    // output, 29 to 32 for output 1 and 37 to 40 for output 2. They match the
                    // calibration ranges in setNumericUpDownParameters.
                    outputTypesChanged(combobox.SelectedIndex, Output1KatsayiGurubu, O1K4Group, output1Formula, 29, 30, 31, 32);
                }
                else if (regAddress == 36)  //output2 types changed
                {
                    outputTypesChanged(combobox.SelectedIndex, Output2KatsayiGurubu, O2K4Group, output2Formula, 37, 38, 39, 40);
                }
                else if (regAddress == 33)  //output unit 1 changed
                {
                    // The low and high controls are looked up by short keys 34 and 35, or 42 and
                    // 43 for output 2. Those controls must be bound, or a null reaches
                    // outputValueTypesChanged.
                    outputValueTypesChanged(combobox.SelectedIndex, (RegisterNumericUpDown)registerControlsWithAddressKey[(short)34],
                                        (RegisterNumericUpDown)registerControlsWithAddressKey[(short)35],O1TBirim1,O1TBirim2);
                }
                else if (regAddress == 41) //output unit 2 changed
                {
                    outputValueTypesChanged(combobox.SelectedIndex, (RegisterNumericUpDown)registerControlsWithAddressKey[(short)42],
                                            (RegisterNumericUpDown)registerControlsWithAddressKey[(short)43],O2TBirim1,O2TBirim2);
                }
        }

        private void changeCJCVisibility(int sensorNumber, int cjcType)
        {
            bool visibility = false;
            Panel cjcGroup = null;

            // Only CJC type 0 shows the temperature panel. Any other index hides it, including −1
            // when nothing is selected.
            if (cjcType == 0)  //internal cjc
                visibility = true;
            else visibility = false;

            // sensorNumber must be 1 or 2. Any other value leaves cjcGroup null, and the Visible
            // assignment throws NullReferenceException.
            if (sensorNumber == 1)  //input 1
                cjcGroup = Input1CJCTemperatureGroup;
            else if (sensorNumber == 2)  //input 2
                cjcGroup = Input2CJCTemperatureGroup;

            cjcGroup.Visible = visibility;
        }

        private void outputValueTypesChanged(int index, RegisterNumericUpDown low, RegisterNumericUpDown high, Label unitLow, Label unitHigh)
        {
            // Changes made before the first poll pass has finished are ignored. This stops a combo
            // box being filled at start-up from resetting the limits before device values are
            // known.
            if (!firstReadFinished)
                return;

            // Index 0 gives mA with a 0.00 to 22.00 range and a 0.001 multiplier. Any other index
            // gives V with a 0.00 to 11.00 range and a 0.0005 multiplier. An index of −1 takes the
            // V branch.
            if (index == 0)
            {
                unitLow.Text = "mA";
                unitHigh.Text = "mA";
                // The ranges are set before the values below, so the defaults are taken against
                // the new unit's limits.
                low.Minimum = new decimal(0, 0, 0, false, 2);
                low.Maximum = new decimal(2200, 0, 0, false, 2);
                high.Minimum = new decimal(0, 0, 0, false, 2);
                high.Maximum = new decimal(2200, 0, 0, false, 2);
                low.MulCoefficient = new Decimal(1, 0, 0, false, 3);
                high.MulCoefficient = new Decimal(1, 0, 0, false, 3);
            }
            else
            {
                unitLow.Text = "V";
                unitHigh.Text = "V";
                low.Minimum = new decimal(0, 0, 0, false, 2);
                low.Maximum = new decimal(1100, 0, 0, false, 2);
                high.Minimum = new decimal(0, 0, 0, false, 2);
                high.Maximum = new decimal(1100, 0, 0, false, 2);
                low.MulCoefficient = new Decimal(5, 0, 0, false, 4);
                high.MulCoefficient = new Decimal(5, 0, 0, false, 4);
            }
            // outputTypeDizisi holds the default low value in column 0 and the default high value
            // in column 1 for each unit index. An index of −1, or one past the table's rows,
            // throws IndexOutOfRangeException.
            low.Value = outputTypeDizisi[index, 0];
            high.Value = outputTypeDizisi[index, 1];

        }

       

       
        #endregion
    }
}
